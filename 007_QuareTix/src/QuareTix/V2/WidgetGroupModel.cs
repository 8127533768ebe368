using Newtonsoft.Json;

namespace QuareTix.V2
{
    public class WidgetGroupModel : WidgetModel
    {
        public System.Action<bool> onChange;

        private string label;
        private bool isCollapsed;

        public override bool ShouldBeSerialized { get; set; }
        public string Label { get => null; set { } }
        /// <summary>
        /// The collapsed state is part of the saved data.
        /// </summary>
        public bool IsCollapsed { get => default; set { } }

        /// <summary>
        /// Returns the widget with its own type T, so calls can be chained without a cast.
        /// </summary>
        public T AddWidget<T>(T widget) where T : WidgetModel
        {
            return default;
        }
    }
}
