using Newtonsoft.Json;

namespace QuareTix.V2
{
    public class SwitchModel : WidgetModel
    {
        /// <summary>
        /// Separate callbacks give the new index, the option text, or both together.
        /// </summary>
        [JsonIgnore] public System.Action<int> onIndexChange;
        [JsonIgnore] public System.Action<string> onValueChange;
        [JsonIgnore] public System.Action<int, string> onChange;

        private string label;
        private int value;

        public string Label { get => null; set { } }

        /// <summary>
        /// Options are left out of the JSON, so only the selected index in Value is saved and it
        /// must be read against the same option list.
        /// </summary>
        [JsonIgnore] public string[] Options { get; set; }

        public int Value { get => default; set { } }

        public SwitchModel()
        {
        }
    }
}
