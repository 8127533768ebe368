using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace DevMenu
{
    /// <summary>
    /// Content classes derive from this to fill the panel with widgets.
    /// </summary>
    public class BaseDevContent
    {
        /// <summary>
        /// Static, so every subscriber hears a change raised through any content instance.
        /// </summary>
        public static event Action<bool> OnChangeDebugButtonVisibility;

        /// <summary>
        /// Static like the visibility event; carries the new opacity value.
        /// </summary>
        public static event Action<float> OnChangeMenuOpacity;

        public List<Widget> Widgets { get; } = new List<Widget>();

        /// <summary>
        /// Looks a widget up by its instance name and returns component T from that widget's
        /// object.
        /// </summary>
        public T GetWidget<T>(string widgetInstanceName)
            where T : MonoBehaviour
        {
            // Names are not required to be unique; when several match, only the first in list
            // order is used.
            Widget[] array = Widgets.Where(x => x.InstanceName == widgetInstanceName).ToArray();
            if (array.Length == 0)
            {
                // An unknown name throws instead of returning null.
                throw new NotFoundException(widgetInstanceName, "widgets");
            }
            Widget val = array[0];
            // Unity's GetComponent yields null when the object has no T, so a name match alone
            // does not guarantee a result.
            return val.Component.GetComponent<T>();
        }

        /// <summary>
        /// Each Add method returns this so that calls can be chained.
        /// </summary>
        protected BaseDevContent AddButtonWidget(string label, string text, UnityAction onClick) =>
            this;

        protected BaseDevContent AddColorWidget(string label, Color currentColor,
            UnityAction<Color> onChange) => this;

        protected BaseDevContent AddDropdownWidget(string label, string[] options,
            UnityAction<int> onChange, int selected = 0, string widgetName = null) => this;

        protected BaseDevContent AddRadiobuttonsWidget(string label, string[] options,
            UnityAction<int> onChange, int selected = 0) => this;

        protected BaseDevContent AddColorSchemeWidget(UnityAction<Color, int> onChange = null) =>
            this;

        protected BaseDevContent AddStaticCameraPresetsWidget() => this;

        protected BaseDevContent AddInputWidget(string label, UnityAction<string> setValue)
            => this;

        protected BaseDevContent AddInputWidget(string label, string defaulValue,
            UnityAction<string> setValue) => this;

        protected BaseDevContent AddInputIntWidget(string label, UnityAction<int> setValue)
            => this;

        protected BaseDevContent AddInputIntWidget(string label, int defaulValue,
            UnityAction<int> setValue) => this;

        protected BaseDevContent AddInputFloatWidget(string label, UnityAction<float> setValue)
            => this;

        protected BaseDevContent AddInputFloatWidget(string label, float defaulValue,
            UnityAction<float> setValue) => this;

        protected BaseDevContent AddSwitchWidget(string label, string[] items, int currentIndex,
            UnityAction<string> onValueChange) => this;

        protected BaseDevContent AddSwitchWidget(string label, string[] items, int currentIndex,
            UnityAction<int> onIndexChange) => this;

        protected BaseDevContent AddSwitchWidget(string label, string[] items, int currentIndex,
            UnityAction<int, string> onChange) => this;

        protected BaseDevContent AddTumblerWidget(string label, bool isOn,
            UnityAction<bool> onChange) => this;

        protected BaseDevContent AddSeparator(string label) => this;

        protected BaseDevContent AddSlider(string label, float value, float minValue,
            float maxValue, UnityAction<float> onChange) => this;

        protected virtual void DevMenuSettings_OnOutlineColorChanged()
        {
        }

        protected virtual void ChangeMenuOpacity(float value)
        {
        }

        protected virtual void DevCanvas_OnDevContentEnable(bool isShowing)
        {
        }
    }
}
