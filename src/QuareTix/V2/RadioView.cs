/*
 * Builds one toggle per model option under a ToggleGroup and forwards each toggle change, together
 * with the toggle itself, to the RadioModel. Changes to the model's value switch the matching
 * toggle on.
 */
namespace QuareTix.V2
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class RadioView : WidgetView
    {
        [SerializeField]
        public Toggle togglePrefab;
        [SerializeField]
        private ToggleGroup toggleGroup;

        private List<Toggle> toggles = new List<Toggle>();
        private RadioModel radioModel;

        public override void Init(WidgetModel model)
        {
            this.radioModel = (RadioModel)model;
            this.label.text = this.radioModel.Label;

            this.SetOptions(this.radioModel.Options);

            // The model's OnSelect clears every toggle.
            this.radioModel.OnSelect = this.TurnTogglesOff;

            // Requires Value to be a valid option index, and SetOptions must already have filled
            // the toggles list.
            this.toggles[this.radioModel.Value].isOn = true;
            this.radioModel.onWidgetValueChanged += () => this.SetToggleOn(this.radioModel.Value);
        }

        public void SetOptions(string[] options)
        {
            foreach (var toggle in toggles)
            {
                // Unity destroys these objects at the end of the frame, but clearing the list
                // right away makes the new toggles start at index 0.
                GameObject.Destroy(toggle.gameObject);
            }

            toggles.Clear();

            for (int i = 0; i < options.Length; i++)
            {
                Toggle toggle = GameObject.Instantiate(togglePrefab, this.toggleGroup.transform);
                toggle.group = this.toggleGroup;
                toggle.GetComponentInChildren<Text>().text = options[i];
                // toggle is declared inside the loop, so each listener passes its own toggle.
                toggle.onValueChanged.AddListener((state) => this.radioModel.OnToggleValueChanged(state, toggle));
                toggles.Add(toggle);
            }
        }

        public void SetToggleOn(int index)
        {
            // Inside the ToggleGroup, switching this toggle on turns the others off.
            this.toggles[index].isOn = true;
        }

        private void TurnTogglesOff()
        {
            this.toggles.ForEach((toggle) => toggle.isOn = false);
        }
    }
}
