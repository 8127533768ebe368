using System;
using Newtonsoft.Json;

namespace QuareTix.V2
{
    /// <summary>
    /// Dropdown saved by label and selected index; options are rebuilt in code, not loaded.
    /// </summary>
    public class DropdownModel : WidgetModel
    {
        /// <summary>
        /// Callbacks are not serialized; the widget reports index, text or both.
        /// </summary>
        [JsonIgnore]
        public Action<int> onIndexChange;
        [JsonIgnore]
        public Action<string> onValueChange;
        [JsonIgnore]
        public Action<int, string> onChange;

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

        /// <summary>
        /// Index into Options; nothing here checks that it is in range.
        /// </summary>
        public int Value
        {
            get { return value; }
            set { this.value = value; }
        }

    }
}
