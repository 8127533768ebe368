/*
 * Holds a slider's value, its range and a float change callback.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DevMenu
{
    public class SliderWidget : Widget
    {
        public float Value;
        public float MinValue;
        /// <summary>
        /// With MinValue left at 0, the default range is 0 to 1.
        /// </summary>
        public float MaxValue = 1;
        public UnityAction<float> OnChange;
    }
}
