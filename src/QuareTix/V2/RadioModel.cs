/*
 * Tracks the selected option of a toggle group by index and reports each new choice through
 * onChange. The options and listeners stay out of JSON.
 */
using System;
using Newtonsoft.Json;

namespace QuareTix.V2
{
    public class RadioModel : WidgetModel
    {
        [JsonIgnore]
        public Action<int> onChange;

        [JsonIgnore]
        public Action OnSelect;

        private string label;
        private string[] options;
        private int value;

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
        /// The toggles sit in option order under their group, so a toggle's sibling index is its
        /// option index.
        /// </summary>
        public void OnToggleValueChanged(bool state, UnityEngine.UI.Toggle toggle)
        {
            // Only the toggle turning on counts. The off event from the toggle losing the
            // selection is dropped, so it cannot overwrite value.
            if (!state)
                return;

            this.value = toggle.transform.GetSiblingIndex();
            this.onChange?.Invoke(this.value);
        }
    }
}
