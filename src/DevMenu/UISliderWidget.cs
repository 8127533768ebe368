/*
 * Configures a slider's range, its initial value and the optional min, max and current-value
 * texts, and reports user changes through setValue. The Value setter moves the slider from code
 * without reporting.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DevMenu
{
	public class UISliderWidget : MonoBehaviour
	{
		[Header("Components")]
		[SerializeField] private Slider slider;
		[SerializeField] private Text labelText;
		[SerializeField] private Text minValue;
		[SerializeField] private Text maxValue;
		[SerializeField] private Text sliderValue;

		public void Init(string label, float value, float minValue, float maxValue, UnityAction<float> setValue)
		{
			labelText.text = label;
			slider.minValue = minValue;
			slider.maxValue = maxValue;
			// The value is set before the listener is added, so setValue is not called for the
			// initial value.
			slider.value = value;
			slider.onValueChanged.AddListener(changedValue => 
			{
				// The value texts are optional, and Unity's object truth test skips any that are
				// left unassigned.
				if (sliderValue)
					sliderValue.text = changedValue.ToString();
				setValue?.Invoke(changedValue);
			});
			if (this.minValue)
				this.minValue.text = minValue.ToString();
			if (this.maxValue)
				this.maxValue.text = maxValue.ToString();
			if (sliderValue)
				sliderValue.text = value.ToString();
		}

		/// <summary>
		/// Moves the slider without calling setValue.
		/// </summary>
		public float Value
		{
			set
			{
				slider.SetValueWithoutNotify(value);
				if (sliderValue)
					sliderValue.text = value.ToString();
			}
		}
	}
}
