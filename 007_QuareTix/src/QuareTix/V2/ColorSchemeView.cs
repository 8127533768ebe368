namespace QuareTix.V2
{
    using System.Collections.Generic;
    using System.Linq;
    using QuareTix.ColorSchemeEditor;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// Editor for the colour-scheme hierarchy: scheme, then preset, then target, then property,
    /// then the colour of that property. Each level's dropdown is rebuilt from the manager's
    /// current selection at the level above.
    /// </summary>
    public class ColorSchemeView : WidgetView
    {
        private ColorSchemeManager Manager => ColorSchemeManager.Instance;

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
        private ColorModel colorWidgetModel;
        private DropdownModel schemesModel;
        private DropdownModel presetsModel;
        private DropdownModel targetsModel;
        private DropdownModel propertiesModel;
        private ColorSchemeModel colorSchemeModel;
        internal List<ColorScheme> colorSchemes;

        public override void Init(WidgetModel model)
        {
            this.colorSchemeModel = (ColorSchemeModel)model;

            // The scheme dropdown model is built once here, while the lower levels get a fresh
            // model each time they are re-enumerated.
            this.schemesModel = new DropdownModel(this.colorSchemeModel.Manager, this.OnColorSchemeChanged, this.CloneColorSchemes, this.EnumerateSchemesData);
            this.revertButton.onClick.AddListener(this.Manager.RevertSelectedScheme);

            // Order matters: each Enumerate call reads the manager's selection that the previous
            // level depends on, and ActualizeColor needs a selected property.
            this.CloneColorSchemes();
            this.EnumerateSchemesData();
            this.EnumeratePresetData();
            this.EnumerateTargetsData();
            this.EnumerateTargetProperties();
            this.ActualizeColor();
        }

        /// <summary>
        /// Keeps a separate clone of every scheme, so edits made through the manager do not alter
        /// this list.
        /// </summary>
        private void CloneColorSchemes()
        {
            this.colorSchemes = new List<ColorScheme>();
            foreach (var colorScheme in this.Manager.ColorSchemes) this.colorSchemes.Add(colorScheme.Clone());
        }

        /// <summary>
        /// Every call runs Init again on the dropdown, which adds one more onValueChanged listener
        /// each time.
        /// </summary>
        private void EnumerateSchemesData(int selectedIndex = 0)
        {
            var schemes = Manager.ColorSchemes.Select(scheme => scheme.name).ToArray();

            this.schemesList.Init(this.schemesModel);
            this.schemesList.SetOptions(schemes);
            // Setting the value may raise onValueChanged, so the change callbacks for the next
            // level can run from here.
            this.schemesList.dropdown.value = selectedIndex;
        }

        private void EnumeratePresetData(int selectedIndex = 0)
        {
            var presets = this.Manager.SelectedScheme.presets.Select(preset => preset.name).ToArray();
            this.presetsModel = new DropdownModel(this.Manager, this.OnPresetChanged, this.CloneColorSchemes, this.EnumeratePresetData);
            this.presetsList.Init(this.presetsModel);
            this.presetsList.SetOptions(presets);
            this.presetsList.dropdown.value = selectedIndex;
        }

        private void EnumerateTargetsData(int selectedIndex = 0)
        {
            var targets = this.Manager.SelectedPreset.targets.Select(target => target.name).ToArray();
            this.targetsModel = new DropdownModel(this.Manager, this.OnTargetChanged, this.CloneColorSchemes, this.EnumerateTargetsData);
            this.targetsList.Init(this.targetsModel);
            this.targetsList.SetOptions(targets);
            this.targetsList.dropdown.value = selectedIndex;
        }

        private void EnumerateTargetProperties(int selectedIndex = 0)
        {
            var properties = this.Manager.SelectedTarget.properties.Select(property => property.name).ToArray();
            this.propertiesModel = new DropdownModel(this.Manager, this.OnPropertyChanged, this.CloneColorSchemes, this.EnumerateTargetProperties);
            this.propertiesList.Init(this.propertiesModel);
            this.propertiesList.SetOptions(properties);
            this.propertiesList.dropdown.value = selectedIndex;
        }

        /// <summary>
        /// Reads the current colour from TargetsTracker by the selected property's Id, so that Id
        /// must be present in ColorTargets or the lookup throws.
        /// </summary>
        private void ActualizeColor()
        {
            var color = TargetsTracker.ColorTargets[this.Manager.SelectedTargetProperty.Id];
            var alpha = color.a;

            this.colorWidgetModel = new ColorModel(this.Manager, this.OnColorChanged)
            {
                Color = color,
                Alpha = alpha,
                ShowAlpha = true
            };
            this.colorWidget.Init(this.colorWidgetModel);
            // Pushes the colour into the picker again after Init, in addition to what Init already
            // set.
            this.colorWidget.colorPicker.DischargeValues(color);
        }

        #region Callbacks

        /// <summary>
        /// Picking a new scheme restores the cached preset index but resets the target and property
        /// to 0.
        /// </summary>
        private void OnColorSchemeChanged(int index)
        {
            this.ColorSchemeIndexBuffer.WriteData(index);
            var cachedIndex = this.PresetIndexBuffer.ReadData(0);
            this.EnumeratePresetData(cachedIndex);
            this.EnumerateTargetsData();
            this.EnumerateTargetProperties();
            this.ActualizeColor();
        }

        /// <summary>
        /// Picking a new preset restores the cached target index; the property goes back to 0.
        /// </summary>
        private void OnPresetChanged(int index)
        {
            this.PresetIndexBuffer.WriteData(index);
            var cachedIndex = this.TargetIndexBuffer.ReadData(0);
            this.EnumerateTargetsData(cachedIndex);
            this.EnumerateTargetProperties();
            this.ActualizeColor();
        }

        private void OnTargetChanged(int index)
        {
            this.TargetIndexBuffer.WriteData(index);
            this.EnumerateTargetProperties();
            this.ActualizeColor();
        }

        private void OnPropertyChanged(int index)
        {
            this.ActualizeColor();
        }

        /// <summary>
        /// Reads the cached property index before writing the colour, so the property dropdown
        /// keeps its selection when it is rebuilt.
        /// </summary>
        private void OnColorChanged(Color color)
        {
            var dropdownIndex = this.PropertyIndexBuffer.ReadData(0);

            this.Manager.SetColor(Manager.SelectedTargetProperty.Id, color);
            
            this.EnumerateTargetProperties(dropdownIndex);
        }

        #endregion
    }
}
