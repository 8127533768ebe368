/*
 * Cycles through a fixed list of strings with left and right buttons, shows the current item and
 * reports each step through three callbacks.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DevMenu
{
	public class UISwitchWidget : MonoBehaviour
	{
		[Header("Components")]
		[SerializeField] private Button leftButton;
		[SerializeField] private Button rightButton;
		[SerializeField] private Text label;
		[SerializeField] private Text selectedText;

		private int current = 0;

		public void Init(string label, string[] items, int currentIndex, UnityAction<string> onValueChange, UnityAction<int> onIndexChange, UnityAction<int, string> onChange)
		{
			this.label.text = label;
			current = currentIndex;
			selectedText.text = items[current];
			leftButton.onClick.AddListener(() => 
			{
				current--;
				// Wraps to the end: with 3 items, index 0 minus one becomes 2.
				if (current < 0) current = items.Length - 1;
				selectedText.text = items[current];
				onValueChange(items[current]);
				onIndexChange(current);
				onChange(current, items[current]);
			});
			rightButton.onClick.AddListener(() => 
			{
				current++;
				// Wraps to the start: with 3 items, index 2 plus one is 3, and minus 3 gives 0.
				if (current >= items.Length) current -= items.Length;
				selectedText.text = items[current];
				onValueChange(items[current]);
				onIndexChange(current);
				onChange(current, items[current]);
			});
		}
	}
}
