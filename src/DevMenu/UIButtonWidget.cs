/*
 * Dev-menu row that shows a label beside a button with its own caption. Init sets both texts and
 * adds onClick as an extra listener on the button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace DevMenu {
    public class UIButtonWidget : MonoBehaviour
    {
        [SerializeField, Header("Required components")]
        private Text label;
        [SerializeField]
        private Button button;
        [SerializeField]
        private Text text;
    
        public void Init(string label, string text, UnityAction onClick) {
            this.label.text = label;
            this.text.text = text;
            button.onClick.AddListener(onClick);
        }
    }
}
