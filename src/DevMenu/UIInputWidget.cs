/*
 * Shows a label and default text beside an input field and forwards every text edit to a setter
 * supplied by the caller.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DevMenu
{
	public class UIInputWidget : MonoBehaviour
	{
		[Header("Components")]
		[SerializeField] private Text label;
		[SerializeField] private Text defaultValue;
		[SerializeField] private InputField inputField;

		public void Init(string label, string defaultValue, UnityAction<string> setValue)
		{
			this.label.text = label;
			this.defaultValue.text = defaultValue;
			inputField.onValueChanged.AddListener(text => setValue?.Invoke(text));
			// Filling in the default without notify keeps setValue from firing during setup.
			inputField.SetTextWithoutNotify(defaultValue);
		}
	}
}
