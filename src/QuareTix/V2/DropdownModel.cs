/*
 * Keeps a dropdown's label, options and selected index, and passes each selection on to three
 * optional listeners. Only Label and Value take part in JSON; the options, type and listeners are
 * ignored.
 */
using System;
using Newtonsoft.Json;
using UnityEngine.Events;

namespace QuareTix.V2
{
    public class DropdownModel : WidgetModel
    {
        [JsonIgnore]
        public Action<int> onIndexChange;
        [JsonIgnore]
        public Action<string> onValueChange;
        [JsonIgnore]
        public Action<int, string> onChange;

        private string label;
        private string[] options;
        private int value;

        /// <summary>
        /// V1Bridge marks its radio buttons with it; the view shows every type as a dropdown.
        /// </summary>
        [JsonIgnore]
        public WidgetType Type { get; set; }

        /// <summary>
        /// The caller's callback is wrapped, so a null onChange is allowed and simply does nothing.
        /// Assigning onIndexChange later replaces the wrapper.
        /// </summary>
        public DropdownModel(string label, string[] options, UnityAction<int> onChange, int selected = 0)
        {
            this.label = label;
            this.options = options;
            this.value = selected;
            this.onIndexChange = index => onChange?.Invoke(index);
        }

        public string Label
        {
            get { return label; }
            set { label = value; }
        }

        [JsonIgnore]
        public string[] Options
        {
            get { return options; }
            set { options = value; }
        }

        public int Value
        {
            get { return value; }
            set { this.value = value; }
        }

        /// <summary>
        /// Listeners run in the order index, option text, then both. The index must lie inside
        /// options: index 3 with three options throws at the text lookup, after value and
        /// onIndexChange have already been updated.
        /// </summary>
        public void OnValueChanged(int index)
        {
            this.value = index;
            this.onIndexChange?.Invoke(index);
            this.onValueChange?.Invoke(this.options[index]);
            this.onChange?.Invoke(index, this.options[index]);
        }

        /// <summary>
        /// Shows the current options and the selected index in the view.
        /// </summary>
        public void Update()
        {
            (this.widgetInstance as DropdownView)?.SetOptions(this.options);
            (this.widgetInstance as DropdownView)?.dropdown.SetValueWithoutNotify(this.value);
        }

    }
}
