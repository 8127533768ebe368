/*
 * Wraps the V2 widget models behind simple Add… helpers, so older code can build debug widgets by
 * passing a label, a starting value and a change callback. Each helper builds a model, sets its
 * TabIndex (default -1) and adds it to the shared DevContent instance through AddToContent,
 * returning that call's result. Dropdown-style helpers differ only in how the selected index is
 * passed in and how the callback is adapted.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using Utils = QuareTix.V2.Utils;

namespace QuareTix.V2
{
    public class V1Bridge
    {
        /// <summary>
        /// Read from DevContent.Instance when the bridge is constructed; every helper adds its
        /// widgets to this content.
        /// </summary>
        protected DevContent devContent = DevContent.Instance;

        protected ButtonModel AddButtonWidget(string label, string text, UnityAction callback, int tabIndex = -1)
        {
            // The button does not run the callback directly. A click subscribes a one-shot handler
            // to UpdateManager.CallModel, which calls the callback and then unsubscribes itself,
            // so the work runs on the update loop.
            ButtonModel buttonModel = new ButtonModel(() =>
            {
                UpdateManager.CallModel += RunOnce;

                void RunOnce(UpdateCallEntry entry)
                {
                    callback();
                    UpdateManager.CallModel -= RunOnce;
                }
            }, label, text) { TabIndex = tabIndex };
            return buttonModel.AddToContent(devContent);
        }

        protected ColorModel AddColorWidget(string label, Color currentColor, UnityAction<Color> onChange, int tabIndex = -1)
        {
            return new ColorModel(label, currentColor, onChange) { TabIndex = tabIndex }.AddToContent(devContent);
        }

        protected DropdownModel AddDropdownWidget(string label, string[] options, UnityAction<int> onChange, int selected = 0, int tabIndex = -1)
        {
            // Clamps the starting index into the options range. With 3 options, selected 5 becomes
            // Clamp(5, 0, 2) = 2 and -1 becomes 0; an empty array gives Max(0, -1) = 0, so the
            // index is 0.
            return new DropdownModel(label, options, onChange, Mathf.Clamp(selected, 0, Mathf.Max(0, options.Length - 1))) { TabIndex = tabIndex }.AddToContent(devContent);
        }

        protected DropdownModel AddRadiobuttonsWidget(string label, string[] options, UnityAction<int> onChange, int selected = 0, int tabIndex = -1)
        {
            // The same dropdown model, with Type set to Radiobuttons so it shows as radio buttons,
            // and the same index clamping.
            return new DropdownModel(label, options, onChange, Mathf.Clamp(selected, 0, Mathf.Max(0, options.Length - 1)))
                   { Type = WidgetType.Radiobuttons, TabIndex = tabIndex }.AddToContent(devContent);
        }

        protected ColorSchemeModel AddColorSchemeWidget(int tabIndex = -1)
        {
            return new ColorSchemeModel { TabIndex = tabIndex }.AddToContent(devContent);
        }

        protected void AddStaticCameraPresetsWidget()
        {
            // Takes no tab index and returns nothing; the model is only added to the content.
            new StaticCameraUtilitiesModel().AddToContent(devContent);
        }

        protected InputModel AddInputWidget(string label, UnityAction<string> setValue, int tabIndex = -1)
        {
            return new InputModel(label, setValue) { TabIndex = tabIndex }.AddToContent(devContent);
        }

        protected IntInputModel AddInputIntWidget(string label, UnityAction<int> setValue, int tabIndex = -1)
        {
            return new IntInputModel(label, setValue) { TabIndex = tabIndex }.AddToContent(devContent);
        }

        protected FloatInputModel AddInputFloatWidget(string label, UnityAction<float> setValue, int tabIndex = -1)
        {
            return new FloatInputModel(label, setValue) { TabIndex = tabIndex }.AddToContent(devContent);
        }

        protected DropdownModel AddSwitchWidget(string label, string[] items, int currentIndex, UnityAction<string> onValueChange, int tabIndex = -1)
        {
            // Turns the chosen index into the item string before calling back. Unlike
            // AddDropdownWidget, currentIndex is passed through unclamped.
            return new DropdownModel(label, items, i => onValueChange(items[i]), currentIndex)
                   { TabIndex = tabIndex }.AddToContent(devContent);
        }

        protected DropdownModel AddSwitchWidget(string label, string[] items, int currentIndex, UnityAction<int> onIndexChange, int tabIndex = -1)
        {
            return new DropdownModel(label, items, onIndexChange, currentIndex) { TabIndex = tabIndex }.AddToContent(devContent);
        }

        protected DropdownModel AddSwitchWidget(string label, string[] items, int currentIndex, UnityAction<int, string> onChange, int tabIndex = -1)
        {
            // Passes both the index and its item, for example (1, items[1]).
            return new DropdownModel(label, items, i => onChange(i, items[i]), currentIndex) { TabIndex = tabIndex }.AddToContent(devContent);
        }

        protected TumblerModel AddTumblerWidget(string label, bool isOn, UnityAction<bool> onChange, int tabIndex = -1)
        {
            return new TumblerModel(label, isOn, onChange) { TabIndex = tabIndex }.AddToContent(devContent);
        }

        protected SeparatorModel AddSeparator(string label, int tabIndex = -1)
        {
            return new SeparatorModel(label) { TabIndex = tabIndex }.AddToContent(devContent);
        }

        protected SliderModel AddSlider(string label, float value, float minValue, float maxValue, UnityAction<float> onChange, int tabIndex = -1)
        {
            return new SliderModel(label, value, minValue, maxValue, onChange) { TabIndex = tabIndex }.AddToContent(devContent);
        }
    }
}
