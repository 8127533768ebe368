/*
 * Works as an on/off button: each click flips a stored flag, shows the matching indicator, swaps
 * the background colour and reports the new state.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DevMenu
{
	public class UITumblerWidget : MonoBehaviour
	{
		[Header("Components")]
		[SerializeField] private Button button;
		[SerializeField] private Image background;
		[SerializeField] private Text label;
		[SerializeField] private GameObject onIndicator;
		[SerializeField] private GameObject offIndicator;
		[SerializeField] private Color onColor;
		[SerializeField] private Color offColor;
		/// <summary>
		/// Holds the current state, which only the click handler changes after Init.
		/// </summary>
		private bool isEnabled;

		public void Init(string label, bool isEnabled, UnityAction<bool> onChange)
		{
			this.label.text = label;
			this.isEnabled = isEnabled;
			button.onClick.AddListener(() => 
			{
				this.isEnabled = !this.isEnabled;
				onIndicator.SetActive(this.isEnabled);
				offIndicator.SetActive(!this.isEnabled);
				background.color = this.isEnabled ? onColor : offColor;
				onChange(this.isEnabled);
			});
			// The same visuals are applied once here so the initial state shows without calling
			// onChange.
			onIndicator.SetActive(this.isEnabled);
			offIndicator.SetActive(!this.isEnabled);
			background.color = this.isEnabled ? onColor : offColor;
		}
	}
}
