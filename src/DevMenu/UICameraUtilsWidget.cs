/*
 * Dev-menu panel for picking a scene camera, resizing it, moving it along its view axis and
 * applying saved presets. Init finds the cameras, fills both dropdowns, hooks up the controls and
 * selects the first camera. UpdateCameraControls then stores that camera's position as the origin
 * for distance moves and resets both sliders. Presets come from StaticCameraPresetsStorage, and
 * saves made by StaticCameraPresets components refill the lists through OnPresetSaved.
 */
using System.Globalization;
using System.Linq;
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
        /// Scene cameras as last found. The camera dropdown's indices map onto this array, so the
        /// two are always filled together.
        /// </summary>
        private Camera[] cameras;
        private int selectedCamera = 0;
        private int selectedPreset = 0;
        /// <summary>
        /// Local position of the selected camera when it was selected or a preset was applied.
        /// Distance moves are offsets from it, so they do not add up.
        /// </summary>
        private Vector3 originalPosition;

        private void OnDestroy() {
            // Detaches from the save events Init subscribed to, so later saves do not call back
            // into this destroyed widget.
            foreach (StaticCameraPresets presets in FindObjectsOfType<StaticCameraPresets>()) {
                presets.OnPresetSaved -= OnPresetSaved;
            }
        }

        /// <summary>
        /// The size slider shows twice the orthographic size; the distance slider moves the camera
        /// back along its forward axis.
        /// </summary>
        public void Init() {
            cameras = FindObjectsOfType<Camera>();
            // With no cameras, all controls are hidden and no listeners are added, because
            // selecting index 0 below would fail.
            if (cameras.Length == 0) {
                SetCameraControlsVisibility(false);
                return;
            }

            // A size of 100 on the slider is an orthographic size of 50. Distance runs 100 units
            // either way.
            cameraSizeSlider.maxValue = 100f;
            cameraDistanceSlider.minValue = -100f;
            cameraDistanceSlider.maxValue = 100f;
            // Sliders are set here before their listeners exist, so this first reset writes
            // nothing back to the camera.
            EnumerateCameraPresets();

            cameraDropdown.onValueChanged.AddListener(OnCameraChanged);
            enumerateCamerasButton.onClick.AddListener(OnEnumerateCamerasClick);
            presetsDropdown.onValueChanged.AddListener(OnPresetChanged);
            applyPresetButton.onClick.AddListener(OnApplyPreset);
            cameraSizeSlider.onValueChanged.AddListener(OnCameraSizeChanged);
            cameraDistanceSlider.onValueChanged.AddListener(OnCameraDistanceChanged);
            foreach (StaticCameraPresets presets in FindObjectsOfType<StaticCameraPresets>()) {
                presets.OnPresetSaved += OnPresetSaved;
            }

            OnCameraChanged(0);
        }

        private void SetCameraControlsVisibility(bool isVisible) {
            cameraDropdown.gameObject.SetActive(isVisible);
            enumerateCamerasButton.gameObject.SetActive(isVisible);
            presetsDropdown.gameObject.SetActive(isVisible);
            applyPresetButton.gameObject.SetActive(isVisible);
            cameraSizeSlider.gameObject.SetActive(isVisible);
            cameraDistanceSlider.gameObject.SetActive(isVisible);
            cameraSizeLabel.gameObject.SetActive(isVisible);
            cameraDistanceLabel.gameObject.SetActive(isVisible);
        }

        /// <summary>
        /// Lists the camera names and the saved preset aliases; both lists start again at their first entry.
        /// </summary>
        private void EnumerateCameraPresets() {
            cameraDropdown.ClearOptions();
            cameraDropdown.AddOptions(cameras.Select(cam => cam.name).ToList());
            presetsDropdown.ClearOptions();
            presetsDropdown.AddOptions(StaticCameraPresetsStorage.Instance.CameraPresets.Select(preset => preset.alias).ToList());
            selectedPreset = 0;
            UpdateCameraControls(0);
        }

        private void UpdateCameraControls(int index) {
            // The camera and origin are stored before the sliders are written. Once listeners are
            // attached, those writes can call OnCameraSizeChanged and OnCameraDistanceChanged,
            // which must act on the newly selected camera and return it to its own origin.
            selectedCamera = index;
            originalPosition = cameras[index].transform.localPosition;
            cameraSizeSlider.value = GetCameraSize(index);
            cameraSizeLabel.text = $"Size: {GetCameraSize(index).ToString(CultureInfo.InvariantCulture)}";
            cameraDistanceSlider.value = 0f;
            cameraDistanceLabel.text = "Distance: 0";
            UpdatePresetsVisibility();
        }

        private void UpdatePresetsVisibility() {
            // With no presets, the dropdown and apply button are hidden, so ApplyPreset is never
            // reached with an empty list.
            bool hasPresets = StaticCameraPresetsStorage.Instance.CameraPresets.Count > 0;
            presetsDropdown.gameObject.SetActive(hasPresets);
            applyPresetButton.gameObject.SetActive(hasPresets);
        }

        /// <summary>
        /// Twice the orthographic size, so a size of 5 shows as 10; OnCameraSizeChanged halves it
        /// back.
        /// </summary>
        private float GetCameraSize(int index) { return cameras[index].orthographicSize * 2f; }

        private void ApplyPreset(int presetIndex) {
            CameraPreset preset = StaticCameraPresetsStorage.Instance.CameraPresets[presetIndex];
            Camera camera = cameras[selectedCamera];
            // The preset stores a world position and rotation, so they are applied in world space.
            camera.transform.position = preset.position;
            camera.transform.eulerAngles = preset.rotation;
            camera.orthographic = preset.isOrthographic;
            // cameraSize holds either the orthographic size or the field of view, depending on the
            // flag, matching how StaticCameraPresets saves it.
            if (preset.isOrthographic) {
                camera.orthographicSize = preset.cameraSize;
            } else {
                camera.fieldOfView = preset.cameraSize;
            }
            // Resets the sliders and makes the preset's position the new origin for distance
            // moves.
            UpdateCameraControls(selectedCamera);
        }

        private void OnPresetChanged(int index) { selectedPreset = index; }
        private void OnApplyPreset() { ApplyPreset(selectedPreset); }
        private void OnEnumerateCamerasClick() {
            // Cameras are found again, and the selection returns to index 0 through
            // EnumerateCameraPresets.
            cameras = FindObjectsOfType<Camera>();
            EnumerateCameraPresets();
        }
        private void OnPresetSaved() {
            EnumerateCameraPresets();
            UpdatePresetsVisibility();
        }
        private void OnCameraDistanceChanged(float value) {
            Transform cameraTransform = cameras[selectedCamera].transform;
            // Positive values pull the camera back. For example, value 10 with forward (0,0,1)
            // puts it at the origin minus (0,0,10).
            cameraTransform.localPosition = originalPosition - cameraTransform.forward * value;
            cameraDistanceLabel.text = $"Distance: {value.ToString(CultureInfo.InvariantCulture)}";
        }
        private void OnCameraSizeChanged(float value) {
            // For example, a slider value of 20 gives an orthographic size of 10.
            cameras[selectedCamera].orthographicSize = value / 2f;
            cameraSizeLabel.text = $"Size: {value.ToString(CultureInfo.InvariantCulture)}";
        }
        private void OnCameraChanged(int index) { UpdateCameraControls(index); }
    }
}
