/*
 * Sets up a slider from a SliderModel's range and value, and shows as text whatever the model's
 * OnValueChanged returns for each slider change.
 */
namespace QuareTix.V2
{
    using UnityEngine;
    using UnityEngine.UI;

    public class SliderView : WidgetView
    {

        [SerializeField]
        public Text currentValue;
        [SerializeField]
        public Slider slider;

        public override void Init(WidgetModel model)
        {
            var sliderModel = (SliderModel)model;
            this.label.text = sliderModel.Label;

            this.currentValue.text = sliderModel.Min.ToString();
            this.slider.minValue = sliderModel.Min;
            this.slider.maxValue = sliderModel.Max;
            this.slider.wholeNumbers = sliderModel.WholeNumbers;
            // Min and Max are set first so the value is clamped to the new range, and it is placed
            // without notify so that setup does not call the model.
            this.slider.SetValueWithoutNotify(sliderModel.Value);
            sliderModel.onWidgetValueChanged += () => this.slider.value = sliderModel.Value;

            this.slider.onValueChanged.AddListener((val) =>
            {
                this.currentValue.text = $"{sliderModel.OnValueChanged(val)}";
            });
        }
    }
}
