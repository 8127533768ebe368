/*
 * Holds an index into a list of string options for a switch widget. Arrow clicks step the index
 * with wrap-around, and every selection refreshes the view and raises three change callbacks.
 */
using Newtonsoft.Json;

namespace QuareTix.V2
{
    public class SwitchModel : WidgetModel
    {
        [JsonIgnore] public System.Action<int> onIndexChange;
        [JsonIgnore] public System.Action<string> onValueChange;
        [JsonIgnore] public System.Action<int, string> onChange;

        private string label;
        private int value;

        public string Label { get => label; set => label = value; }

        [JsonIgnore] public string[] Options { get; set; }

        public int Value { get => value; set => this.value = value; }

        public SwitchModel()
        {
        }

        /// <summary>
        /// With three options and value 0, value - 1 is -1, so index 2 is selected.
        /// </summary>
        public void OnLeftClick() => Select(value - 1 < 0 ? Options.Length - 1 : value - 1);

        public void OnRightClick() => Select(value + 1 >= Options.Length ? 0 : value + 1);

        /// <summary>
        /// Reselecting the stored index after saved data loads lets the listeners and the view see
        /// it, so Options must already be set by then.
        /// </summary>
        internal override void OnDataPopulated() => Select(value);

        /// <summary>
        /// OnLeftClick and OnRightClick wrap around the ends of Options before they select.
        /// </summary>
        private void Select(int index)
        {
            // The value is stored before any callback runs, so listeners that read Value see the
            // new index.
            value = index;
            onWidgetValueChanged?.Invoke();
            onIndexChange?.Invoke(index);
            onValueChange?.Invoke(Options[index]);
            onChange?.Invoke(index, Options[index]);
        }
    }
}
