using System;
using Newtonsoft.Json;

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
    }
}
