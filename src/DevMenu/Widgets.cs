/*
 * Describes dev-menu rows as plain data: each subclass holds a label plus the options, starting
 * value and callback its row needs. Widget also keeps the scene object built for the row, so its
 * outlines can be recoloured from the shared settings. Input widgets expose one string callback,
 * SetValue, which their constructors point at DefaultChangeValue. That method parses the text with
 * the invariant culture and passes only successful results to the typed callback.
 */
using System.Globalization;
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
	public partial class Widget
	{
		public string Label;
		public string InstanceName { get; set; }
		private GameObject instantiatedWidget;
		public GameObject InstantiatedWidget
		{
			set => instantiatedWidget = value;
			get => instantiatedWidget;
		}

		/// <summary>
		/// A widget without a row yet has no outlines to colour.
		/// </summary>
		public void UpdateOutlineColor()
		{
			if (instantiatedWidget == null)
				return;
			// Passing true also finds outlines on inactive children, so hidden parts of the row
			// get the current colour and distance too.
			foreach (Outline outline in instantiatedWidget.GetComponentsInChildren<Outline>(true))
			{
				outline.effectColor = DevMenuSettings.Instance.outlineColor;
				outline.effectDistance = DevMenuSettings.Instance.outlineDistance;
			}
		}
	}

	public class ColorSchemeWidget : Widget
	{
		public UnityAction<Color, int> OnChange { get; }

		public ColorSchemeWidget(UnityAction<Color, int> onChange)
		{
			OnChange = onChange;
		}
	}

	public class DropdownWidget : Widget
	{
		public int SelectedIndex { get; private set; }
		public string[] Options { get; private set; }
		public UnityAction<int> OnChange { get; private set; }

		public DropdownWidget(string label, string[] options, UnityAction<int> onChange, int selectedIndex, string instanceName)
		{
			Label = label;
			Options = options;
			OnChange = onChange;
			SelectedIndex = selectedIndex;
			InstanceName = instanceName;
		}
	}

	public class RadioButtonsWidget : Widget
	{
		public string[] Options { get; private set; }
		public UnityAction<int> OnChange { get; private set; }
		public int SelectedIndex { get; private set; }

		public RadioButtonsWidget(string label, string[] options, UnityAction<int> onChange, int selectedIndex)
		{
			Label = label;
			Options = options;
			OnChange = onChange;
			SelectedIndex = selectedIndex;
		}
	}

	public class SeparatorWidget : Widget
	{
	}

	public class StaticCameraPresetWidget : Widget
	{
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

	/// <summary>
	/// Text that does not parse (yet), such as "-" while typing, is ignored.
	/// </summary>
	public class InputFloatWidget : InputWidget
	{
		private UnityAction<float> FloatSetValue;
		/// <summary>
		/// This field is TryParse's out target, so after a failed parse it holds 0 rather than the
		/// last good value.
		/// </summary>
		private float value;

		public InputFloatWidget(string label, float defaultValue, UnityAction<float> setValue)
		{
			Label = label;
			// The invariant culture writes 0.5 as "0.5" rather than "0,5", so the default text
			// parses back under the same culture in DefaultChangeValue.
			this.defaultValue = defaultValue.ToString(CultureInfo.InvariantCulture);
			FloatSetValue = setValue;
			// Without this assignment SetValue stays null, since InputWidget never sets it.
			SetValue = DefaultChangeValue;
		}

		protected override void DefaultChangeValue(string s)
		{
			// NumberStyles.Float accepts a sign, a decimal point and an exponent, so "1e3" sends
			// 1000, while "-" fails and calls nothing.
			if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
				FloatSetValue?.Invoke(value);
		}
	}

	public class InputIntWidget : InputWidget
	{
		private UnityAction<int> IntSetValue;
		private int value;

		public InputIntWidget(string label, int defaultValue, UnityAction<int> setValue)
		{
			Label = label;
			this.defaultValue = defaultValue.ToString(CultureInfo.InvariantCulture);
			IntSetValue = setValue;
			SetValue = DefaultChangeValue;
		}

		protected override void DefaultChangeValue(string s)
		{
			// NumberStyles.Integer allows a sign and surrounding spaces but no decimal point, so
			// "2.5" is ignored.
			if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
				IntSetValue?.Invoke(value);
		}
	}
	#endregion
}
