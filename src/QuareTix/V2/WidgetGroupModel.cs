using System.Collections.Generic;
using Newtonsoft.Json;

namespace QuareTix.V2
{
    public class WidgetGroupModel : WidgetModel
    {
        [JsonIgnore] public System.Action<bool> onChange;

        /// <summary>
        /// The widgets shown inside the group; they are not part of the group's saved data.
        /// </summary>
        [JsonIgnore] public List<WidgetModel> widgets = new List<WidgetModel>();

        private string label;
        private bool isCollapsed;

        public override bool ShouldBeSerialized { get; set; }
        public string Label { get => label; set => label = value; }
        /// <summary>
        /// The collapsed state is part of the saved data.
        /// </summary>
        public bool IsCollapsed { get => isCollapsed; set => isCollapsed = value; }

        /// <summary>
        /// Returns the widget with its own type T, so calls can be chained without a cast.
        /// </summary>
        public T AddWidget<T>(T widget) where T : WidgetModel
        {
            widgets.Add(widget);
            return widget;
        }
    }
}
