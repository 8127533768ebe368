using Newtonsoft.Json;

namespace QuareTix.V2
{
    public class WidgetModel
    {
        /// <summary>
        /// Runtime-only links, the id and the view instance, are excluded from the saved JSON.
        /// </summary>
        [JsonIgnore] public string id;
        [JsonIgnore] public WidgetView widgetInstance;

        [JsonIgnore] internal System.Action onWidgetValueChanged;

        [JsonIgnore] public virtual bool ShouldBeSerialized { get; set; }

        /// <summary>
        /// The tab AddToContent puts the widget in; a negative index means the default tab.
        /// </summary>
        [JsonIgnore] public int TabIndex { get; set; } = -1;

        public event System.Action OnRemoved;

        public void Remove() => OnRemoved?.Invoke();

        /// <summary>
        /// Runs after saved values have been filled in; by default the view shows them again.
        /// </summary>
        internal virtual void OnDataPopulated()
        {
            onWidgetValueChanged?.Invoke();
        }
    }

    public static class WidgetModelExtensions
    {
        public static T AddToContent<T>(this T model, DevContent content) where T : WidgetModel =>
            content.AddWidget(model, model.TabIndex);
    }
}
