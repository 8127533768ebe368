using System;
using Newtonsoft.Json;

namespace QuareTix.V2
{
    /// <summary>
    /// Slider whose range, value and rounding mode are all saved.
    /// </summary>
    public class SliderModel : WidgetModel
    {
        [JsonIgnore]
        public Action<float> onChange;

        private string label;
        private float minValue;
        private float maxValue;
        private float value;
        /// <summary>
        /// When true the slider snaps to integers, e.g. 2.7 shows as 3.
        /// </summary>
        private bool wholeNumbers;

        public string Label
        {
            get { return label; }
            set { label = value; }
        }

        /// <summary>
        /// Min is not enforced to be below Max here.
        /// </summary>
        public float Min
        {
            get { return minValue; }
            set { this.minValue = value; }
        }

        public float Max
        {
            get { return maxValue; }
            set { this.maxValue = value; }
        }

        /// <summary>
        /// Not clamped to Min..Max by the model; the slider control clamps it.
        /// </summary>
        public float Value
        {
            get { return value; }
            set { this.value = value; }
        }

        public bool WholeNumbers
        {
            get { return wholeNumbers; }
            set { this.wholeNumbers = value; }
        }
    }
}
