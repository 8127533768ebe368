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
        /// Hook for subclasses to run after their values have been filled in.
        /// </summary>
        internal virtual void OnDataPopulated()
        {
        }
    }
}
