/*
 * Binds a colour picker and an alpha slider to a ColorModel, keeping both in step with the model
 * and reporting each change back through the model's OnValueChanged. It can also reset the colour,
 * and it opens or closes an editor panel by resizing its own RectTransform.
 */
namespace QuareTix.V2
{
    using UnityEngine;
    using UnityEngine.UI;

    public class ColorView : WidgetView
    {
        [SerializeField]
        public ColorPicker colorPicker;
        [SerializeField]
        public Slider alphaSlider;
        [SerializeField]
        private GameObject colorEditorObject;
        [SerializeField]
        private float initialHeight;
        [SerializeField]
        private float expandedHeight;

        private ColorModel model;

        public override void Init(WidgetModel model)
        {
            var colorModel = (ColorModel)model;

            this.label.text = colorModel.Label;
            this.colorPicker.DischargeValues(colorModel.Value);
            this.alphaSlider.value = colorModel.Value.a;
            // When the model's value is changed from outside, the picker and slider are updated
            // (the slider without firing its own listener), and the value is then passed to
            // OnValueChanged.
            colorModel.onWidgetValueChanged += () =>
            {
                this.colorPicker.DischargeValues(colorModel.Value);
                this.alphaSlider.SetValueWithoutNotify(colorModel.Value.a);
                colorModel.OnValueChanged(colorModel.Value);
            };

            this.colorPicker.ColorPickerChanged += (color) =>
            {
                // Assigning value instead of using SetValueWithoutNotify fires the alpha listener
                // below whenever alpha was under 1. In that case the model first receives the
                // sprite colour at alpha 1 and then the picker's colour.
                this.alphaSlider.value = 1f;
                colorModel.OnValueChanged(color);
            };

            this.alphaSlider.onValueChanged.AddListener((alpha) =>
            {
                // Keeps the sprite image's RGB and swaps only the alpha, then pushes that colour
                // into the picker and the model.
                this.colorPicker.SpriteColorImage.color = new Color(this.colorPicker.SpriteColorImage.color.r, this.colorPicker.SpriteColorImage.color.g, this.colorPicker.SpriteColorImage.color.b, alpha);
                this.colorPicker.OnColorChanged(this.colorPicker.SpriteColorImage.color);
                colorModel.OnValueChanged(this.colorPicker.SpriteColorImage.color);
            });
        }

        /// <summary>
        /// Resets the picker to light grey (200,200,200, fully opaque) without notice to the model;
        /// only the alpha slider's reset notifies it, when alpha was below 1.
        /// </summary>
        public void RevertColor()
        {
            Color32 color32 = new Color32(200, 200, 200, 255);
            // Each byte is divided by 255, so 200 becomes about 0.784 and 255 becomes 1.
            Color initialColor = new Color(color32.r / 255f, color32.g / 255f, color32.b / 255f, color32.a / 255f);

            this.alphaSlider.value = 1f;
            this.colorPicker.DischargeValues(initialColor);
        }

        public void SetEditorState(bool state)
        {
            if (state)
            {
                this.colorEditorObject.SetActive(true);
                // Only the height changes; the width is kept from the current sizeDelta.
                this.RectTransform.sizeDelta = new Vector2(this.RectTransform.sizeDelta.x, this.expandedHeight);
            }
            else
            {
                this.colorEditorObject.SetActive(false);
                this.RectTransform.sizeDelta = new Vector2(this.RectTransform.sizeDelta.x, this.initialHeight);
            }
        }
    }
}
