using System;
using Newtonsoft.Json;
using UnityEngine.Events;

namespace QuareTix.V2
{
    /// <summary>
    /// Numeric input whose label and value are saved as JSON.
    /// </summary>
    public class FloatInputModel : WidgetModel
    {
        /// <summary>
        /// Delegates cannot be serialized, so the callback is excluded.
        /// </summary>
        [JsonIgnore]
        public Action<float> onChange;

        private string label;
        private float value;
        private string placeholder;

        public FloatInputModel(string label, UnityAction<float> setValue)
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
        /// Not clamped or validated here; the widget decides what text parses.
        /// </summary>
        public float Value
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
            if (float.TryParse(text, out var parsed))
            {
                this.value = parsed;
                this.onChange?.Invoke(parsed);
            }
        }
    }
}
