/*
 * Builds one toggle per option from a prefab inside a toggle group and reports the chosen option's
 * index through a callback. Every toggle shares OnToggleChanged, which finds the selected index by
 * scanning the list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DevMenu
{
	public class UIRadioButtonsWidget : MonoBehaviour
	{
		[SerializeField] private ToggleGroup togglesGroup;
		[SerializeField] private GameObject togglePrefab;
		[SerializeField] private Text groupLabel;

		private int currentSelected;
		private List<Toggle> toggles;
		private UnityAction<int> onChange;

		public void Init(string label, string[] options, UnityAction<int> callback, int selected)
		{
			groupLabel.text = label;
			toggles = new List<Toggle>();
			foreach (var option in options)
			{
				GameObject go = Instantiate(togglePrefab, togglesGroup.transform);
				go.name = option;
				Text toggleLabel = go.GetComponentInChildren<Text>();
				toggleLabel.text = option;
				Toggle toggle = go.GetComponent<Toggle>();
				toggle.group = togglesGroup;
				toggle.onValueChanged.AddListener(OnToggleChanged);
				toggles.Add(toggle);
			}

			// The callback is stored before the initial toggle is switched on, so switching it on
			// may already invoke the callback during Init.
			onChange = callback;
			toggles[selected].isOn = true;
			currentSelected = selected;
		}

		private void OnToggleChanged(bool isOn)
		{
			// Toggles that the group turns off also raise this event, and only the on case is
			// reported.
			if (isOn)
			{
				for (var i = 0; i < toggles.Count; i++)
				{
					if (toggles[i].isOn)
					{
						currentSelected = i;
						break;
					}
				}
				onChange.Invoke(currentSelected);
			}
		}
	}
}
