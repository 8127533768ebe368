using System;
using Newtonsoft.Json;

namespace QuareTix.V2
{
    /// <summary>
    /// Radio group saved by selected index; option labels come from code.
    /// </summary>
    public class RadioModel : WidgetModel
    {
        [JsonIgnore]
        public Action<int> onChange;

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
        /// Index into Options, with no range check here.
        /// </summary>
        public int Value
        {
            get { return value; }
            set { this.value = value; }
        }
    }
}
