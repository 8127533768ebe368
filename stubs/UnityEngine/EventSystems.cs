// Stand-in for the Unity engine's UnityEngine.EventSystems: the pointer events that the Player's
// `click` sends (pointer down, up, click) to the handlers on the clicked object.
using System.Linq;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public Vector2 delta { get; set; }
        public GameObject pointerPress { get; set; }
    }

    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() => isActiveAndEnabled;
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }
    }

    /// <summary>What the Player's typed commands do to one object: a click, or a pointer press held for some frames.</summary>
    public static class Pointer
    {
        public static void Click(GameObject target)
        {
            Press(target);
            Release(target);
        }

        public static void Press(GameObject target)
        {
            var data = new PointerEventData(EventSystem.current) { pointerPress = target };
            foreach (IPointerDownHandler h in target.GetComponents<IPointerDownHandler>().ToArray())
            {
                h.OnPointerDown(data);
            }
        }

        public static void Release(GameObject target)
        {
            var data = new PointerEventData(EventSystem.current) { pointerPress = target };
            foreach (IPointerUpHandler h in target.GetComponents<IPointerUpHandler>().ToArray())
            {
                h.OnPointerUp(data);
            }

            foreach (IPointerClickHandler h in target.GetComponents<IPointerClickHandler>().ToArray())
            {
                if (!(h is Behaviour b) || b.isActiveAndEnabled)
                {
                    h.OnPointerClick(data);
                }
            }
        }
    }
}

namespace UnityEngine
{
    /// <summary>What a UI component shows in the Player's `dump` and takes from its `set` command.</summary>
    public interface IPlayerControl
    {
        string Describe();

        void Set(string value);
    }
}
