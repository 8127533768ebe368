/*
 * Base for every widget view, holding the label. Generic turns a model into an initialised view
 * instance that the model links back to.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuareTix.V2
{
    public abstract class WidgetView : MonoBehaviour
    {
        [SerializeField] public Text label;

        public RectTransform RectTransform => (RectTransform)transform;

        /// <summary>
        /// Builds the view from the prefab registered for the model's type.
        /// </summary>
        public static WidgetView Generic<T>(T model) where T : WidgetModel
        {
            var view = Instantiate(WidgetsConfigStorage.Instance.GetPrefab(model.GetType()));
            view.Init(model);
            // Set after Init so the link holds even when an override of Init skips the base call.
            model.widgetInstance = view;
            return view;
        }

        public virtual void Init(WidgetModel model)
        {
            model.widgetInstance = this;
        }

        public virtual void SetOutline(Color color, Vector2 distance)
        {
            // The true flag also reaches outlines on inactive children, as well as any on this
            // object itself.
            foreach (Outline outline in gameObject.GetComponentsInChildren(typeof(Outline), true))
            {
                outline.effectColor = color;
                outline.effectDistance = distance;
            }
        }
    }
}
