using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace DevMenu {
    public class UIColorWidget : MonoBehaviour
    {
        [SerializeField, Header("Required components")]
        private ColorPicker colorPicker;
        [SerializeField]
        private Text label;
        /// <summary>
        /// Alpha is adjusted with a separate slider, not taken from the picker.
        /// </summary>
        [SerializeField]
        private UISliderWidget alphaSlider;

        /// <summary>
        /// onChange is optional; without it color changes are not reported.
        /// </summary>
        public void Init(string label, Color currentColor, [Optional] UnityAction<Color> onChange) {}

        /// <summary>
        /// Write-only members, so the widget can be reconfigured after Init.
        /// </summary>
        public UnityAction<Color> OnColorChanged {
            set { }
        }
        public Color CurrentColor {
            set { }
        }
        public string Label {
            set { }
        }

        private void OnChangeAlpha(float alpha) {}
    }
}
