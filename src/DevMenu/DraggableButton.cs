/*
 * Makes a UI button draggable. Each drag moves its RectTransform by the pointer movement, and the
 * button's click is passed on as OnClick only when no drag is in progress. The image colour read
 * in Awake lets HideImage and ShowImage clear and restore it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace DevMenu {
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

        private bool isDragging;
        
        private void Awake() {
            // Read before any HideImage call, so ShowImage brings back the colour the image had at
            // start rather than the serialized value.
            imageStartColor = Image.color;
            button.onClick.AddListener(Click);
        }

        public void OnDrag(PointerEventData eventData) {
            isDragging = true;
            ((RectTransform)transform).anchoredPosition += eventData.delta;
        }
        /// <summary>
        /// Cleared when the drag ends, so the next click that is not part of a drag is passed on
        /// again.
        /// </summary>
        public void OnEndDrag(PointerEventData eventData) => isDragging = false;

        public void HideImage() => Image.color = Color.clear;
        public void ShowImage() => Image.color = imageStartColor;

        /// <summary>
        /// A click that ends a drag is not passed on.
        /// </summary>
        private void Click() {
            if (!isDragging) OnClick?.Invoke();
        }
    }
}
