/*
 * Sets the text of a labelled divider row in the menu.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DevMenu
{
	public class UISeparatorWidget : MonoBehaviour
	{
		[SerializeField] private Text label;

		public void Init(string label)
		{
			this.label.text = label;
		}
	}
}
