using UnityEngine;
using UnityEngine.UI;

namespace DevMenu {
    public class UICameraUtilsWidget : MonoBehaviour
    {
        [SerializeField, Header("Required components")]
        private Dropdown cameraDropdown;
        [SerializeField]
        private Button enumerateCamerasButton;
        [SerializeField]
        private Dropdown presetsDropdown;
        [SerializeField]
        private Button applyPresetButton;
        [SerializeField]
        private Slider cameraSizeSlider;
        [SerializeField]
        private Slider cameraDistanceSlider;
        [SerializeField]
        private Text cameraSizeLabel;
        [SerializeField]
        private Text cameraDistanceLabel;

        /// <summary>
        /// Filled when cameras are enumerated; selectedCamera indexes into this array.
        /// </summary>
        private Camera[] cameras;
        private int selectedCamera = 0;
        /// <summary>
        /// Index into the presets dropdown; it starts at zero, the first preset.
        /// </summary>
        private int selectedPreset = 0;
        /// <summary>
        /// Camera position stored before the distance slider moves it, so distance can be measured
        /// from a fixed point.
        /// </summary>
        private Vector3 originalPosition;

        /// <summary>
        /// Unsubscribes from events such as OnPresetSaved so a destroyed widget gets no callbacks.
        /// </summary>
        private void OnDestroy() {}

        public void Init() {}

        private void SetCameraControlsVisibility(bool isVisible) {}

        private void EnumerateCameraPresets() {}

        private void UpdateCameraControls(int index) {}

        private void UpdatePresetsVisibility() {}

        private float GetCameraSize(int index) { return default; }

        private void ApplyPreset(int presetIndex) {}

        private void OnPresetChanged(int index) {}
        private void OnApplyPreset() {}
        private void OnEnumerateCamerasClick() {}
        /// <summary>
        /// Runs when a new preset is saved, so the presets dropdown can be refreshed.
        /// </summary>
        private void OnPresetSaved() {}
        private void OnCameraDistanceChanged(float value) {}
        private void OnCameraSizeChanged(float value) {}
        /// <summary>
        /// Switching cameras has to refresh the sliders and labels for the newly selected camera.
        /// </summary>
        private void OnCameraChanged(int index) {}
    }
}
