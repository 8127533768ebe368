using Il2CppDummyDll;
using UnityEngine;
using UnityEngine.UI;

namespace QuareTix.V2
{
    /// <summary>
    /// Base class for every setting view, and each view must accept its model through Init.
    /// </summary>
    public abstract class WidgetView : MonoBehaviour
    {
        [SerializeField] public Text label;

        public abstract void Init(WidgetModel model);

        public virtual void SetOutline(Color color, Vector2 distance)
        {
            // Passing true also includes inactive children, so hidden parts such as collapsed
            // editors get the new outline as well.
            foreach (var o in gameObject.GetComponentsInChildren(typeof(Outline), true))
            {
                var outline = ((Outline) o);

                outline.effectColor = color;
                outline.effectDistance = distance;
            }
        }
    }
}
