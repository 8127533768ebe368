using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace DevMenu {
    /// <summary>
    /// Button and Image are required so the serialized references can always be filled on this
    /// object.
    /// </summary>
    [RequireComponent(typeof(Button), typeof(Image))]
    public class DraggableButton : MonoBehaviour, IDragHandler, IEndDragHandler
    {
        public event UnityAction OnClick;
        
        [SerializeField]
        private Button button;
        [SerializeField]
        private Image image;
        [SerializeField]
        private Color imageStartColor;

        private Image Image => image;
        
        private void Awake() {}

        /// <summary>
        /// Dragging is handled separately from clicking so moving the button does not have to fire
        /// OnClick.
        /// </summary>
        public void OnDrag(PointerEventData eventData) {}
        public void OnEndDrag(PointerEventData eventData) {}

        /// <summary>
        /// Hiding and showing act on the image only; imageStartColor is kept so the original tint
        /// can be restored.
        /// </summary>
        public void HideImage() {}
        public void ShowImage() {}

        private void Click() {}
    }
}
