using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DevMenu
{
	#region Widget
	/// <summary>
	/// Plain data description of a menu row; InstantiatedWidget holds the scene object built for
	/// it.
	/// </summary>
	public class Widget
	{
		public string Label;
		public string InstanceName { get; }
		private GameObject instantiatedWidget;
		public GameObject InstantiatedWidget
		{
			set => instantiatedWidget = value;
			get => instantiatedWidget;
		}

		public void UpdateOutlineColor()
		{

		}
	}

	public class ColorSchemeWidget : Widget
	{
		public UnityAction<Color, int> OnChange { get; }
	}

	public class DropdownWidget : Widget
	{
		public int SelectedIndex { get; private set; }
		public string[] Options { get; private set; }
		public UnityAction<int> OnChange { get; private set; }
	}

	public class RadioButtonsWidget : Widget
	{
		public string[] Options { get; private set; }
		public UnityAction<int> OnChange { get; private set; }
		public int SelectedIndex { get; private set; }
	}
	#endregion

	#region Input
	/// <summary>
	/// Text input description; subclasses override DefaultChangeValue to turn the text into their
	/// own value type.
	/// </summary>
	public class InputWidget : Widget
	{
		public UnityAction<string> SetValue;
		public string defaultValue;

		protected virtual void DefaultChangeValue(string s) { }
	}

	public class InputFloatWidget : InputWidget
	{
		private UnityAction<float> FloatSetValue;
		private float value;

		protected override void DefaultChangeValue(string s) { }
	}

	public class InputIntWidget : InputWidget
	{
		private UnityAction<int> IntSetValue;
		private int value;

		protected override void DefaultChangeValue(string s) { }
	}
	#endregion
}
