using System;
using Newtonsoft.Json;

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
    }
}
