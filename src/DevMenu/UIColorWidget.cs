/*
 * Dev-menu colour field that pairs a colour picker with a separate alpha slider. The picker
 * supplies RGB, the slider supplies alpha, and currentColor merges the two before each change is
 * reported through onColorChanged.
 */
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
        [SerializeField]
        private UISliderWidget alphaSlider;

        private UnityAction<Color> onColorChanged;
        private Color currentColor;

        public void Init(string label, Color currentColor, [Optional] UnityAction<Color> onChange) {
            Label = label;
            OnColorChanged = onChange;
            alphaSlider.Init("Alpha", currentColor.a, 0f, 1f, OnChangeAlpha);
            CurrentColor = currentColor;
            // Picker colours keep the stored alpha, so choosing a new hue never undoes
            // transparency set with the slider.
            colorPicker.ColorPickerChanged += color => {
                color.a = this.currentColor.a;
                this.currentColor = color;
                onColorChanged?.Invoke(color);
            };
        }

        public UnityAction<Color> OnColorChanged {
            set { onColorChanged = value; }
        }
        public Color CurrentColor {
            set {
                currentColor = value;
                colorPicker.DischargeValues(value);
                alphaSlider.Value = value.a;
            }
        }
        public string Label {
            set { label.text = value; }
        }

        private void OnChangeAlpha(float alpha) {
            // Only alpha changes here; RGB stays as last picked, and the merged colour is sent to
            // both the picker and the listener.
            currentColor.a = alpha;
            colorPicker.DischargeValues(currentColor);
            onColorChanged?.Invoke(currentColor);
        }
    }
}
