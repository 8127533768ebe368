/*
 * Lets the user pick a color scheme from ColorSchemeStorage, choose one of its presets and one of
 * its color properties, and edit that property's color through a UIColorWidget. Init stores the
 * outside callback, starts the picker, fills the dropdowns from the first scheme and its first
 * preset, and only then subscribes the handlers. Switching schemes unsubscribes the handlers while
 * the dropdowns are refilled. A picked color is written into the current preset, applied to the
 * scheme and reported with its property index.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using ColorSchemeEditor;

namespace DevMenu {
    public class UIColorSchemesWidget : MonoBehaviour {
        [SerializeField]
        private Dropdown schemesList;
        [SerializeField]
        private Dropdown presetsList;
        [SerializeField]
        private Dropdown propertiesList;
        [SerializeField]
        private UIColorWidget colorWidget;
        [SerializeField]
        private Button revertButton;
        [SerializeField]
        private RawImage gradientImage;

        private ColorScheme currentScheme = null;
        private ColorSchemePreset currentPreset = null;
        /// <summary>
        /// Index of the selected adapter property; it is passed to the change callback with the
        /// picked color.
        /// </summary>
        private int currentAdapterProperty = 0;
        /// <summary>
        /// Receives the new color and the property index whenever the picker changes.
        /// </summary>
        private UnityAction<Color, int> onColorChangedCallback;
        /// <summary>
        /// Flag checked in LateUpdate to defer work on the color picker by a frame.
        /// </summary>
        private bool hackPickerTrigger = false;

        private void OnDestroy() {
            UnsubscribeUIEvents();
        }

        private void LateUpdate() {
            // Sets the picker a second time, one frame after SetupSchemeControls, from the current
            // preset and the current property index.
            if (hackPickerTrigger) {
                hackPickerTrigger = false;
                colorWidget.CurrentColor = TextHelper.GetSafeValueByIndex(currentPreset.Colors, currentAdapterProperty);
            }
        }

        public void Init(UnityAction<Color, int> onChange) {
            onColorChangedCallback = onChange;
            colorWidget.Init(string.Empty, Color.white);
            EnumerateSchemesData();
            SubscribeUIEvents();
        }

        /// <summary>
        /// Paired with UnsubscribeUIEvents so that repopulating dropdowns does not fire change
        /// handlers.
        /// </summary>
        private void SubscribeUIEvents() {
            schemesList.onValueChanged.AddListener(OnChangeColorScheme);
            presetsList.onValueChanged.AddListener(OnChangePreset);
            propertiesList.onValueChanged.AddListener(OnAdapterPropertyChanged);
            revertButton.onClick.AddListener(OnRevertPreset);
            colorWidget.OnColorChanged = OnColorChanged;
        }
        private void UnsubscribeUIEvents() {
            schemesList.onValueChanged.RemoveListener(OnChangeColorScheme);
            presetsList.onValueChanged.RemoveListener(OnChangePreset);
            propertiesList.onValueChanged.RemoveListener(OnAdapterPropertyChanged);
            revertButton.onClick.RemoveListener(OnRevertPreset);
            colorWidget.OnColorChanged = null;
        }

        private void EnumerateSchemesData() {
            // Without a storage instance the dropdowns keep their old options and currentScheme
            // and currentPreset stay null.
            if (!ColorSchemeStorage.DoesInstanceExist) {
                return;
            }
            List<ColorScheme> schemes = ColorSchemeStorage.Instance.Schemes;
            schemesList.ClearOptions();
            schemesList.AddOptions(schemes.Select(scheme => scheme.SchemeName).ToList());
            // Requires at least one scheme, because schemes[0] throws on an empty list.
            schemesList.value = 0;
            currentScheme = schemes[0];
            SetupSchemeControls();
        }

        /// <summary>
        /// Shows the scheme's presets and colour properties with the first of each selected; the
        /// target keeps its colours until a preset or colour is chosen.
        /// </summary>
        private void SetupSchemeControls() {
            presetsList.ClearOptions();
            presetsList.AddOptions(currentScheme.Presets.Select(preset => preset.PresetAlias).ToList());
            presetsList.value = 0;
            // Requires the scheme to have at least one preset.
            currentPreset = currentScheme.Presets[0];
            IColorAccess colorAccess = currentScheme.ColorAccess;
            propertiesList.ClearOptions();
            // Names are built for indices 0 to ColorsCount minus one. With ColorsCount 3 the
            // options are the names for 0, 1 and 2, so a dropdown index is the property index.
            propertiesList.AddOptions(Enumerable.Range(0, colorAccess.ColorsCount).Select(colorAccess.GetColorFieldNameByIndex).ToList());
            propertiesList.value = 0;
            currentAdapterProperty = 0;
            // The gradient image is shown only for schemes that ask for it.
            gradientImage.gameObject.SetActive(currentScheme.IsNeedDrawGradient);
            colorWidget.Label = colorAccess.GetColorFieldNameByIndex(0);
            colorWidget.CurrentColor = TextHelper.GetSafeValueByIndex(currentPreset.Colors, 0);
            hackPickerTrigger = true;
        }

        /// <summary>
        /// Puts the target's colors from before the first preset back, undoing presets and picker edits.
        /// </summary>
        private void OnRevertPreset() {
            currentScheme.RevertChanges();
        }

        private void OnChangeColorScheme(int index) {
            // Setting the preset and property dropdowns to 0 inside SetupSchemeControls would
            // otherwise call OnChangePreset and apply the first preset.
            UnsubscribeUIEvents();
            currentScheme = ColorSchemeStorage.Instance.Schemes[index];
            SetupSchemeControls();
            SubscribeUIEvents();
        }
        private void OnChangePreset(int index) {
            // Choosing a preset applies it at once and shows its color for the property that is
            // already selected.
            currentPreset = currentScheme.Presets[index];
            currentScheme.Apply(currentPreset);
            colorWidget.CurrentColor = TextHelper.GetSafeValueByIndex(currentPreset.Colors, currentAdapterProperty);
        }
        private void OnAdapterPropertyChanged(int index) {
            currentAdapterProperty = index;
            colorWidget.Label = currentScheme.ColorAccess.GetColorFieldNameByIndex(index);
            colorWidget.CurrentColor = TextHelper.GetSafeValueByIndex(currentPreset.Colors, index);
        }
        private void OnColorChanged(Color color) {
            // A preset whose color array is too short is rebuilt to length currentAdapterProperty
            // + 1. With a length of 2 and property 4, the new array has length 5: entries 0 and 1
            // are copied, and entries 2 to 4 come from GetSafeValueByIndex.
            if (currentAdapterProperty >= currentPreset.Colors.Length) {
                currentPreset.Colors = Enumerable.Range(0, currentAdapterProperty + 1).Select(i => TextHelper.GetSafeValueByIndex(currentPreset.Colors, i)).ToArray();
            }
            // The edit changes the preset object itself, so choosing the same preset again uses
            // the edited colors.
            currentPreset.Colors[currentAdapterProperty] = color;
            currentScheme.Apply(currentPreset);
            // The outside callback runs only after the scheme has been reapplied.
            onColorChangedCallback?.Invoke(color, currentAdapterProperty);
        }
    }
}
