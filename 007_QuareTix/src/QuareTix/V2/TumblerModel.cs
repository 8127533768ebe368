using Newtonsoft.Json;

namespace QuareTix.V2
{
    public class TumblerModel : WidgetModel
    {
        /// <summary>
        /// Receives the new on/off state.
        /// </summary>
        [JsonIgnore] public System.Action<bool> onChange;

        private string label;
        private bool value;

        public string Label { get => null; set { } }
        public bool Value { get => default; set { } }
    }
}
