/*
 * Binds a Unity Dropdown to a DropdownModel. User picks go to the model's OnValueChanged, and
 * changes raised by the model are written back to the dropdown's value.
 */
namespace QuareTix.V2
{
    using UnityEngine;
    using UnityEngine.UI;

    public class DropdownView : WidgetView
    {
        [SerializeField]
        public Dropdown dropdown;

        public override void Init(WidgetModel model)
        {
            base.Init(model);
            var dropdownModel = (DropdownModel)model;
            this.label.text = dropdownModel.Label;

            // Each Init adds another listener and never removes the old ones, so repeated Init
            // calls forward each pick several times.
            this.dropdown.onValueChanged.AddListener((index) =>
                dropdownModel.OnValueChanged(index));

            this.SetOptions(dropdownModel.Options);
            // The initial value is set without notifying, so setting it up does not run the
            // model's change callback.
            this.dropdown.SetValueWithoutNotify(dropdownModel.Value);
            dropdownModel.onWidgetValueChanged += () => this.dropdown.value = dropdownModel.Value;
        }

        /// <summary>
        /// Replaces all options but keeps the current value index, so callers set the value
        /// afterwards.
        /// </summary>
        public void SetOptions(string[] options)
        {
            this.dropdown.ClearOptions();

            var optionsData = new Dropdown.OptionData[options.Length];
            for (int i = 0; i < options.Length; i++) optionsData[i] = new Dropdown.OptionData(options[i]);
            this.dropdown.options.AddRange(optionsData);

            this.dropdown.RefreshShownValue();
        }
    }
}
