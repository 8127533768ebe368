/*
 * Collects the rows of one developer-menu page as a list of widget descriptions. Each Add method
 * appends one widget and returns this, so calls can be chained. The constructor subscribes the
 * instance to two static events and adds an opacity slider and a debug-button toggle first.
 * GetWidget later finds a row by instance name and reads a component from its instantiated object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace DevMenu
{
    public class BaseDevContent
    {
        /// <summary>
        /// Raised by the default DebugButton tumbler. It is static, so listeners hear the change
        /// from any content instance.
        /// </summary>
        public static event Action<bool> OnChangeDebugButtonVisibility;

        /// <summary>
        /// Raised from ChangeMenuOpacity with the slider value, which lies in the 0 to 100 range
        /// set up in the constructor.
        /// </summary>
        public static event Action<float> OnChangeMenuOpacity;

        /// <summary>
        /// Rows are kept in the order they were added. The property has no setter, but the list
        /// itself can still be changed.
        /// </summary>
        public List<Widget> Widgets { get; } = new List<Widget>();

        /// <summary>
        /// Every content starts with the menu opacity and debug button rows.
        /// </summary>
        public BaseDevContent()
        {
            // Every instance subscribes its own virtual handlers to these static events, so
            // subclasses react by overriding the handlers.
            DevMenuSettings.OnOutlineColorChanged += DevMenuSettings_OnOutlineColorChanged;
            DevCanvas.OnDevContentEnable += DevCanvas_OnDevContentEnable;
            // Starts at 100 on a 0 to 100 scale, so opacity is passed on as a percentage, for
            // example 50 at the slider's midpoint.
            AddSlider("Opacity", 100f, 0f, 100f, ChangeMenuOpacity);
            // The null-conditional call means toggling does nothing when no one listens.
            AddTumblerWidget("DebugButton", true, isVisible => OnChangeDebugButtonVisibility?.Invoke(isVisible));
        }

        /// <summary>
        /// Chains to the parameterless constructor, so this overload gets the same two default rows
        /// and event subscriptions.
        /// </summary>
        public BaseDevContent(string[] backgrounds, int currentIndex, Color currentColor) : this()
        {
        }

        public T GetWidget<T>(string widgetInstanceName)
            where T : MonoBehaviour
        {
            // When names repeat, the first widget added wins. When there is no match,
            // NotFoundException is thrown rather than returning null.
            Widget[] matches = Widgets.Where(x => x.InstanceName == widgetInstanceName).ToArray();
            if (matches.Length == 0)
            {
                throw new NotFoundException(widgetInstanceName, "widgets");
            }
            // Unity's GetComponent returns null if the instantiated object has no component of
            // type T.
            return matches[0].InstantiatedWidget.GetComponent<T>();
        }

        /// <summary>
        /// Returning this allows chaining, for example AddSeparator("A").AddButtonWidget("B", "Go",
        /// onClick).
        /// </summary>
        protected BaseDevContent AddButtonWidget(string label, string text, UnityAction onClick) =>
            AddWidget(new ButtonWidget { Label = label, Text = text, OnClick = onClick });

        protected BaseDevContent AddColorWidget(string label, Color currentColor,
            UnityAction<Color> onChange) =>
            AddWidget(new ColorWidget { Label = label, CurrentColor = currentColor, OnChange = onChange });

        protected BaseDevContent AddDropdownWidget(string label, string[] options,
            UnityAction<int> onChange, int selected = 0, string widgetName = null) =>
            AddWidget(new DropdownWidget(label, options, onChange, selected, widgetName));

        protected BaseDevContent AddRadiobuttonsWidget(string label, string[] options,
            UnityAction<int> onChange, int selected = 0) =>
            AddWidget(new RadioButtonsWidget(label, options, onChange, selected));

        protected BaseDevContent AddColorSchemeWidget(UnityAction<Color, int> onChange = null) =>
            AddWidget(new ColorSchemeWidget(onChange));

        protected BaseDevContent AddStaticCameraPresetsWidget() => AddWidget(new StaticCameraPresetWidget());

        /// <summary>
        /// Delegates with an empty string as the starting text.
        /// </summary>
        protected BaseDevContent AddInputWidget(string label, UnityAction<string> setValue)
            => AddInputWidget(label, string.Empty, setValue);

        protected BaseDevContent AddInputWidget(string label, string defaultValue,
            UnityAction<string> setValue) =>
            AddWidget(new InputWidget { Label = label, defaultValue = defaultValue, SetValue = setValue });

        /// <summary>
        /// Delegates with 0 as the starting value. The float overload below does the same with 0f.
        /// </summary>
        protected BaseDevContent AddInputIntWidget(string label, UnityAction<int> setValue)
            => AddInputIntWidget(label, 0, setValue);

        protected BaseDevContent AddInputIntWidget(string label, int defaultValue,
            UnityAction<int> setValue) => AddWidget(new InputIntWidget(label, defaultValue, setValue));

        protected BaseDevContent AddInputFloatWidget(string label, UnityAction<float> setValue)
            => AddInputFloatWidget(label, 0f, setValue);

        protected BaseDevContent AddInputFloatWidget(string label, float defaultValue,
            UnityAction<float> setValue) => AddWidget(new InputFloatWidget(label, defaultValue, setValue));

        /// <summary>
        /// The switch row calls all three callbacks, so the two not given are no-ops.
        /// </summary>
        protected BaseDevContent AddSwitchWidget(string label, string[] items, int currentIndex,
            UnityAction<string> onValueChange) =>
            AddSwitch(label, items, currentIndex, onValueChange, index => { }, (index, value) => { });

        protected BaseDevContent AddSwitchWidget(string label, string[] items, int currentIndex,
            UnityAction<int> onIndexChange) =>
            AddSwitch(label, items, currentIndex, value => { }, onIndexChange, (index, value) => { });

        protected BaseDevContent AddSwitchWidget(string label, string[] items, int currentIndex,
            UnityAction<int, string> onChange) =>
            AddSwitch(label, items, currentIndex, value => { }, index => { }, onChange);

        protected BaseDevContent AddTumblerWidget(string label, bool isOn,
            UnityAction<bool> onChange) =>
            AddWidget(new TumblerWidget { Label = label, IsOn = isOn, OnChange = onChange });

        protected BaseDevContent AddSeparator(string label) => AddWidget(new SeparatorWidget { Label = label });

        protected BaseDevContent AddSlider(string label, float value, float minValue,
            float maxValue, UnityAction<float> onChange) =>
            AddWidget(new SliderWidget
            {
                Label = label, Value = value, MinValue = minValue, MaxValue = maxValue, OnChange = onChange
            });

        /// <summary>
        /// Fills in all three callbacks, which is why the public overloads pass no-op lambdas for
        /// the ones they leave out.
        /// </summary>
        private BaseDevContent AddSwitch(string label, string[] items, int currentIndex,
            UnityAction<string> onValueChange, UnityAction<int> onIndexChange,
            UnityAction<int, string> onChange) =>
            AddWidget(new SwitchWidget
            {
                Label = label, Items = items, CurrentIndex = currentIndex, OnValueChange = onValueChange,
                OnIndexChange = onIndexChange, OnChange = onChange
            });

        private BaseDevContent AddWidget(Widget widget)
        {
            // Appends in call order, so the opacity and debug rows always precede rows added by
            // subclasses.
            Widgets.Add(widget);
            return this;
        }

        protected virtual void DevMenuSettings_OnOutlineColorChanged()
        {
            // Forwards an outline color change to every row, including the two default ones.
            foreach (Widget widget in Widgets)
            {
                widget.UpdateOutlineColor();
            }
        }

        /// <summary>
        /// An override must call the base method, or OnChangeMenuOpacity will no longer be raised.
        /// </summary>
        protected virtual void ChangeMenuOpacity(float value)
        {
            OnChangeMenuOpacity?.Invoke(value);
        }

        /// <summary>
        /// An empty hook that receives the showing state. Subclasses override it to respond when
        /// the content is shown or hidden.
        /// </summary>
        protected virtual void DevCanvas_OnDevContentEnable(bool isShowing)
        {
        }
    }
}
