using System;
using Newtonsoft.Json;
using UnityEngine.Events;

namespace QuareTix.V2
{
    /// <summary>
    /// Integer input whose label and value are saved as JSON.
    /// </summary>
    public class IntInputModel : WidgetModel
    {
        /// <summary>
        /// Delegates cannot be serialized, so the callback is excluded.
        /// </summary>
        [JsonIgnore]
        public Action<int> onChange;

        private string label;
        private int value;
        private string placeholder;

        public IntInputModel(string label, UnityAction<int> setValue)
        {
            this.label = label;
            this.onChange = val => setValue?.Invoke(val);
        }

        public string Label
        {
            get { return label; }
            set { label = value; }
        }

        /// <summary>
        /// Not clamped here; out-of-range text is left to the widget.
        /// </summary>
        public int Value
        {
            get { return value; }
            set { this.value = value; }
        }

        /// <summary>
        /// placeholder text when input is empty
        /// </summary>
        [JsonIgnore]
        public string Placeholder
        {
            get { return placeholder; }
            set{ placeholder = value; }
        }

        /// <summary>
        /// Text that does not parse is ignored: the value and the callback are left as they were.
        /// </summary>
        public void OnValueChanged(string text)
        {
            if (int.TryParse(text, out var parsed))
            {
                this.value = parsed;
                this.onChange?.Invoke(parsed);
            }
        }
    }
}
