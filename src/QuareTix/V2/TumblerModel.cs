using Newtonsoft.Json;
using UnityEngine.Events;

namespace QuareTix.V2
{
    public class TumblerModel : WidgetModel
    {
        /// <summary>
        /// Receives the new on/off state.
        /// </summary>
        [JsonIgnore] public System.Action<bool> onChange;

        private string label;

        /// <summary>
        /// The on/off state; a change, also one loaded from saved data, reaches onChange and the view.
        /// </summary>
        [JsonIgnore] public UaBinding<bool> state;

        public TumblerModel(string label, bool isOn, UnityAction<bool> onChange)
        {
            this.label = label;
            this.onChange = value => onChange?.Invoke(value);
            state = UaBinding<bool>.Create(isOn, value => this.onChange?.Invoke(value));
        }

        public string Label { get => label; set => label = value; }
        public bool Value { get => state.Value; set => state.SetValue(value); }
    }
}
