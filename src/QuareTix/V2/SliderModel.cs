/*
 * Holds a slider's label, value, range and snapping step, with the value, range and step kept in
 * bindings that JSON stores. The Label, Min, Max and Value properties are ignored by JSON and only
 * read or write those fields. OnValueChanged turns raw slider input into the stored value.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Events;

namespace QuareTix.V2
{
    public class SliderModel : WidgetModel
    {
        [JsonIgnore]
        public Action<float> onChange;

        public string label;
        /// <summary>
        /// The range holds Min in x and Max in y; a snapping step above 0 rounds the value to
        /// multiples of it.
        /// </summary>
        public UaBinding<float> value = UaBinding<float>.CreateConst(0f);
        /// <summary>
        /// The default range is 0 to 1.
        /// </summary>
        public UaBinding<Vector2> range = UaBinding<Vector2>.CreateConst(new Vector2(0f, 1f));
        public UaBinding<float> snapping = UaBinding<float>.CreateConst(0f);
        private bool wholeNumbers;

        /// <summary>
        /// Json.NET uses this public parameterless constructor, so a loaded slider starts from the
        /// field defaults before its JSON values are applied, and it has no onChange.
        /// </summary>
        public SliderModel()
        {
        }

        public SliderModel(string label, float value, float min, float max, UnityAction<float> onChange)
        {
            this.label = label;
            this.value = UaBinding<float>.CreateConst(value);
            this.range = UaBinding<Vector2>.CreateConst(new Vector2(min, max));
            this.onChange = val => onChange?.Invoke(val);
        }

        [JsonIgnore]
        public string Label
        {
            get { return label; }
            set { label = value; }
        }

        [JsonIgnore]
        public float Min
        {
            get { return range.Value.x; }
            // Writes a whole new Vector2 into range, keeping the current Max.
            set { this.range.Value = new Vector2(value, Max); }
        }

        [JsonIgnore]
        public float Max
        {
            get { return range.Value.y; }
            set { this.range.Value = new Vector2(Min, value); }
        }

        [JsonIgnore]
        public float Value
        {
            get { return value.Value; }
            set { this.value.Value = value; }
        }

        public bool WholeNumbers
        {
            get { return wholeNumbers; }
            set { this.wholeNumbers = value; }
        }

        /// <summary>
        /// Stores the slider's value, rounded or snapped, tells the listeners and returns it for
        /// display.
        /// </summary>
        public float OnValueChanged(float v)
        {
            // Whole numbers take priority over snapping. With a step of 0.25, an input of 0.6
            // gives 0.6/0.25 = 2.4, which rounds to 2, giving 0.5. Math.Round sends midpoints to
            // even, so 0.625 gives 2.5, which rounds to 2, also giving 0.5.
            if (wholeNumbers)
                v = Mathf.Round(v);
            else if (snapping.Value > 0f)
                v = (float)(Math.Round(v / (double)snapping.Value) * snapping.Value);

            value.SetValue(v);
            onChange?.Invoke(v);
            return v;
        }
    }
}
