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

        private void OnDestroy() {}

        private void LateUpdate() {}

        public void Init(UnityAction<Color, int> onChange) {}

        /// <summary>
        /// Paired with UnsubscribeUIEvents so that repopulating dropdowns does not fire change
        /// handlers.
        /// </summary>
        private void SubscribeUIEvents() {}
        private void UnsubscribeUIEvents() {}

        private void EnumerateSchemesData() {}

        private void SetupSchemeControls() {}

        /// <summary>
        /// Puts the current preset's colors back, undoing edits made with the picker.
        /// </summary>
        private void OnRevertPreset() {}

        private void OnChangeColorScheme(int index) {}
        private void OnChangePreset(int index) {}
        private void OnAdapterPropertyChanged(int index) {}
        private void OnColorChanged(Color color) {}
    }
}
