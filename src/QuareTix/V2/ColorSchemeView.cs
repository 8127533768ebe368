/*
 * Drives a chain of dropdowns over the shared ColorSchemeManager singleton. Picking a scheme
 * rebuilds the preset, target and property lists, and each lower pick rebuilds the lists below it
 * before the colour widget is reloaded. The selection lives in schemeIndex, targetIndex and
 * currentParameterIndex, which the Selected* properties read, so these must be in range before any
 * rebuild reads them. Colour edits are written into the selected scheme's active preset. A
 * snapshot of every scheme, taken at Init, lets the revert button restore one scheme's presets.
 */
namespace QuareTix.V2
{
    using System.Collections.Generic;
    using System.Linq;
    using QuareTix.ColorSchemeEditor;
    using QuareTix.Constants;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// Editor for the colour-scheme hierarchy: scheme, then preset, then target, then property,
    /// then the colour of that property. Each level's dropdown is rebuilt from the current
    /// selection at the level above.
    /// </summary>
    public class ColorSchemeView : WidgetView
    {
        private ColorSchemeManager Manager => ColorSchemeManager.Instance;
        /// <summary>
        /// Indexes the manager's live list; originalSchemes uses the same indices, so schemeIndex
        /// selects both the edited scheme and its snapshot.
        /// </summary>
        private ColorScheme SelectedScheme => this.Manager.colorSchemes[this.schemeIndex];
        private Target SelectedTarget => this.SelectedScheme.targets[this.targetIndex];
        /// <summary>
        /// Resolved through the current target and parameter index; for example, targetIndex 1 and
        /// currentParameterIndex 2 call GetColorId(2) on the scheme's target at index 1.
        /// </summary>
        private string SelectedColorId => this.SelectedTarget.GetColorId(this.currentParameterIndex);

        [SerializeField]
        private DropdownView schemesList;
        [SerializeField]
        private DropdownView presetsList;
        [SerializeField]
        private DropdownView targetsList;
        [SerializeField]
        private DropdownView propertiesList;
        [SerializeField]
        private ColorView colorWidget;

        [SerializeField]
        private Button revertButton;

        private bool isInitialized = false;
        private ColorScheme currentScheme;
        private ColorSchemePreset currentPreset;
        private Target currentTarget;
        private int currentParameterIndex;
        private int schemeIndex;
        private int targetIndex;
        private ColorModel colorWidgetModel;
        private DropdownModel schemesModel;
        private DropdownModel presetsModel;
        private DropdownModel targetsModel;
        private DropdownModel propertiesModel;
        private ColorSchemeModel colorSchemeModel;
        /// <summary>
        /// Filled in Init with one clone per manager scheme, in the same order; in this class only
        /// RevertSelectedScheme reads it.
        /// </summary>
        internal List<ColorScheme> originalSchemes;

        public override void Init(WidgetModel model)
        {
            this.colorSchemeModel = (ColorSchemeModel)model;

            // The scheme dropdown model starts with no options; EnumerateSchemesData fills in the
            // names later through SetOptions.
            this.schemesModel = new DropdownModel(Labels.ColorScheme, new string[0], this.OnColorSchemeChanged);
            this.revertButton.onClick.AddListener(this.RevertSelectedScheme);

            // Order matters: each Enumerate call reads the selection that the previous
            // level depends on, and ActualizeColor needs a selected property.
            this.CloneColorSchemes();
            this.EnumerateSchemesData();
            this.EnumeratePresetData();
            this.EnumerateTargetsData();
            this.EnumerateTargetProperties();
            this.ActualizeColor();
        }

        private void CloneColorSchemes()
        {
            this.originalSchemes = new List<ColorScheme>();
            foreach (var colorScheme in this.Manager.colorSchemes) this.originalSchemes.Add(colorScheme.Clone());
        }

        /// <summary>
        /// Puts the selected scheme's presets back as they were cloned and applies the active one.
        /// </summary>
        private void RevertSelectedScheme()
        {
            // Taking a fresh Clone, instead of handing over the snapshot's own presets, keeps
            // originalSchemes apart from later edits, so revert can be used again.
            this.SelectedScheme.presets = this.originalSchemes[this.schemeIndex].Clone().presets;
            this.SelectedScheme.SetActivePreset(this.SelectedScheme.activePreset);
            // Reloads the widget because the colour on show may have come from the presets just
            // replaced.
            this.ActualizeColor();
        }

        private void EnumerateSchemesData(int selectedIndex = 0)
        {
            var schemes = Manager.colorSchemes.Select(scheme => scheme.displayName).ToArray();

            this.schemesList.Init(this.schemesModel);
            this.schemesList.SetOptions(schemes);
            // schemeIndex is not set from this value; it stays 0 after Init and changes only in
            // OnColorSchemeChanged.
            this.schemesList.dropdown.value = selectedIndex;
        }

        private void EnumeratePresetData(int selectedIndex = 0)
        {
            var presets = this.SelectedScheme.presets.Select(preset => preset.id).ToArray();
            // A new model is built on each call, since the options depend on the scheme selected
            // at that moment.
            this.presetsModel = new DropdownModel(Labels.Preset, presets, this.OnPresetChanged);
            this.presetsList.Init(this.presetsModel);
            this.presetsList.SetOptions(presets);
            this.presetsList.dropdown.value = selectedIndex;
        }

        private void EnumerateTargetsData(int selectedIndex = 0)
        {
            var targets = this.SelectedScheme.targets.Select(target => target.displayName).ToArray();
            this.targetsModel = new DropdownModel(Labels.Target, targets, this.OnTargetChanged);
            this.targetsList.Init(this.targetsModel);
            this.targetsList.SetOptions(targets);
            this.targetsList.dropdown.value = selectedIndex;
            // Reading back the dropdown's value, rather than using selectedIndex, stores whatever
            // index the dropdown actually holds after its options changed.
            this.targetIndex = this.targetsList.dropdown.value;
        }

        private void EnumerateTargetProperties(int selectedIndex = 0)
        {
            var properties = this.SelectedTarget.ShaderParams.ToArray();
            this.propertiesModel = new DropdownModel(Labels.Parameter, properties, this.OnPropertyChanged);
            this.propertiesList.Init(this.propertiesModel);
            this.propertiesList.SetOptions(properties);
            this.propertiesList.dropdown.value = selectedIndex;
            this.currentParameterIndex = this.propertiesList.dropdown.value;
        }

        /// <summary>
        /// Reads the current colour of the selected property from the selected scheme's active
        /// preset.
        /// </summary>
        private void ActualizeColor()
        {
            var color = this.SelectedScheme.GetColor(this.SelectedColorId);

            // The widget is re-initialised with a new model holding the colour just read;
            // DischargeValues then pushes the same colour straight into the picker.
            this.colorWidgetModel = new ColorModel(Labels.Color, color, this.OnColorChanged);
            this.colorWidget.Init(this.colorWidgetModel);
            this.colorWidget.colorPicker.DischargeValues(color);
        }

        #region Callbacks

        private void OnColorSchemeChanged(int index)
        {
            this.schemeIndex = index;
            // Presets open on the new scheme's active preset, while target and property fall back
            // to index 0. The order follows the dependency, because SelectedTarget needs the
            // targetIndex that the targets step sets.
            this.EnumeratePresetData(this.SelectedScheme.activePreset);
            this.EnumerateTargetsData();
            this.EnumerateTargetProperties();
            this.ActualizeColor();
        }

        private void OnPresetChanged(int index)
        {
            // Switching preset changes what GetColor returns, so the lists below are rebuilt;
            // passing targetIndex keeps the same target, while the property resets to 0.
            this.SelectedScheme.SetActivePreset(index);
            this.EnumerateTargetsData(this.targetIndex);
            this.EnumerateTargetProperties();
            this.ActualizeColor();
        }

        private void OnTargetChanged(int index)
        {
            this.targetIndex = index;
            this.EnumerateTargetProperties();
            this.ActualizeColor();
        }

        private void OnPropertyChanged(int index)
        {
            this.currentParameterIndex = index;
            this.ActualizeColor();
        }

        private void OnColorChanged(Color color)
        {
            // The index is saved before the write so the rebuilt property list reselects the same
            // entry; for example, index 3 stays 3 instead of dropping to 0.
            var dropdownIndex = this.currentParameterIndex;

            // Writes into the selected scheme's active preset object, under the colour id of the
            // selected target property.
            this.SelectedScheme.SetColor(this.SelectedScheme.presets[this.SelectedScheme.activePreset], this.SelectedColorId, color);
            
            this.EnumerateTargetProperties(dropdownIndex);
        }

        #endregion
    }
}
