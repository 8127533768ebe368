/*
 * Labels a Unity dropdown, fills its options and wires a selection callback, then sets the initial
 * index without firing that callback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DevMenu
{
	public class UIDropdownWidget : MonoBehaviour
	{
		[SerializeField] private Text label;
		[SerializeField] private Dropdown dropdown;

		public void Init(string label, string[] options, UnityAction<int> callback, int selectedIndex)
		{
			this.label.text = label;
			SetOptions(options);
			dropdown.onValueChanged.AddListener(callback);
			dropdown.SetValueWithoutNotify(selectedIndex);
		}

		public void SetOptions(string[] options)
		{
			// AddOptions appends, so any options already on the dropdown stay in front of these.
			dropdown.AddOptions(new List<string>(options));
		}
	}
}
