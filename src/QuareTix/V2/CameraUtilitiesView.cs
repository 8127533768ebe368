/*
 * Runs a debug panel for the scene's cameras. Init collects every Camera in the scene, fills the
 * camera dropdown, loads presets keyed by the first camera's name, wires the dropdowns, button and
 * sliders, then selects camera 0. Selecting a camera records its index and local position, which
 * the sliders and preset application then share. A preset overwrites the selected camera's
 * position, rotation, projection and size. A rescan rebuilds the camera list and reselects the
 * first entry.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DevMenu;
using UnityEngine;
using UnityEngine.UI;

namespace QuareTix.V2
{
    /// <summary>
    /// Lists the scene cameras and lets the slider change the selected camera's size, shown as
    /// twice its orthographicSize.
    /// </summary>
    public class CameraUtilitiesView : WidgetView
    {
        [Header("Camera Selection")]
        [SerializeField] private Dropdown cameraDropdown;
        [SerializeField] private Button enumerateCamerasButton;

        [SerializeField] private Dropdown presetsDropdown;
        [SerializeField] private Button applyPresetButton;
        [SerializeField] private Slider cameraSizeSlider;
        [SerializeField] private Slider cameraDistanceSlider;
        [SerializeField] private Text cameraSizeLabel;
        [SerializeField] private Text cameraDistanceLabel;

        /// <summary>
        /// Filled by Init and by a rescan; dropdown indexes match indexes here because
        /// EnumerateCameras adds options in this array's order.
        /// </summary>
        private Camera[] cameras;
        /// <summary>
        /// Stays -1 until a camera is chosen, and while it is out of range the slider handlers and
        /// ApplyPreset return early.
        /// </summary>
        private int selectedCamera = -1;
        private int selectedPreset = -1;
        /// <summary>
        /// Captured when a camera is selected, and the distance slider always offsets from it, so
        /// moving the slider back to 0 restores the starting position.
        /// </summary>
        private Vector3 originalPosition;
        /// <summary>
        /// Stays null when the model returns no preset storage, which makes ApplyPreset do nothing.
        /// </summary>
        private List<CameraPreset> presets;
        private StaticCameraPresets staticCameraPresets;

        /// <summary>
        /// Unsubscribing here stops the preset component from calling back into a destroyed view.
        /// </summary>
        private void OnDestroy()
        {
            if (staticCameraPresets != null)
                staticCameraPresets.OnPresetSaved -= OnPresetSaved;
        }

        public override void Init(WidgetModel model)
        {
            base.Init(model);

            if (!(model is CameraUtilitiesModel cameraUtilitiesModel))
            {
                UALogService.Instance.LogError(nameof(cameraUtilitiesModel));
                return;
            }

            // Find and setup all cameras
            cameras = FindObjectsOfType<Camera>();

            // With no cameras every control is hidden and no listeners are added.
            if (cameras == null || cameras.Length == 0)
            {
                UALogService.Instance.Log("No cameras found in scene");
                SetCameraControlsVisibility(false);
                return;
            }

            // The distance slider spans -100 to 100, so the camera can move up to 100 units either
            // way from its original position.
            cameraSizeSlider.maxValue = 100f;
            cameraDistanceSlider.minValue = -100f;
            cameraDistanceSlider.maxValue = 100f;
            // Enumerate camera names for dropdown
            EnumerateCameras();

            // Add presets to dropdown
            var presetsStorage = cameraUtilitiesModel.GetPresets(cameras[0].name);
            if (presetsStorage != null)
            {
                this.presets = presetsStorage.CameraPresets;
                presetsDropdown.ClearOptions();
                presetsDropdown.AddOptions(presetsStorage.CameraPresets.Select(preset => preset.alias).ToList());
            }

            staticCameraPresets = FindObjectOfType<StaticCameraPresets>();
            if (staticCameraPresets != null)
                staticCameraPresets.OnPresetSaved += OnPresetSaved;

            // Setup event listeners
            cameraDropdown.onValueChanged.AddListener(OnCameraChanged);
            enumerateCamerasButton.onClick.AddListener(OnEnumerateCamerasClick);

            presetsDropdown.onValueChanged.AddListener(OnPresetChanged);
            applyPresetButton.onClick.AddListener(OnApplyPreset);

            cameraSizeSlider.onValueChanged.AddListener(OnCameraSizeChanged);
            cameraDistanceSlider.onValueChanged.AddListener(OnCameraDistanceChanged);

            // Select first camera by default
            cameraDropdown.value = 0;
            OnCameraChanged(0);
        }

        /// <summary>
        /// Shows or hides all eight camera controls together.
        /// </summary>
        private void SetCameraControlsVisibility(bool isVisible)
        {
            cameraDropdown.gameObject.SetActive(isVisible);
            enumerateCamerasButton.gameObject.SetActive(isVisible);
            presetsDropdown.gameObject.SetActive(isVisible);
            applyPresetButton.gameObject.SetActive(isVisible);
            cameraSizeSlider.gameObject.SetActive(isVisible);
            cameraDistanceSlider.gameObject.SetActive(isVisible);
            cameraSizeLabel.gameObject.SetActive(isVisible);
            cameraDistanceLabel.gameObject.SetActive(isVisible);
        }

        private void EnumerateCameras()
        {
            cameraDropdown.ClearOptions();

            foreach (Camera cam in cameras)
            {
                cameraDropdown.options.Add(new Dropdown.OptionData(cam.name));
            }

            // The caption is set by hand because options are added straight to the list rather
            // than through AddOptions.
            cameraDropdown.captionText.text = cameras[0].name;
            cameraDropdown.captionImage.enabled = false;
        }

        /// <summary>
        /// This is the only place that sets selectedCamera and originalPosition. An index outside
        /// the array leaves both unchanged.
        /// </summary>
        private void UpdateCameraControls(int index)
        {
            if (index < 0 || index >= cameras.Length)
                return;

            selectedCamera = index;
            originalPosition = cameras[index].transform.localPosition;

            // Update size slider
            cameraSizeSlider.value = GetCameraSize(index);
            cameraSizeLabel.text =
                $"Size: {GetCameraSize(index).ToString(CultureInfo.InvariantCulture.NumberFormat)}";

            UpdatePresetsVisibility();
        }

        private void UpdatePresetsVisibility()
        {
            // The presets dropdown and apply button are shown only outside the editor.
            bool isEditor = Utils.isEditor;
            presetsDropdown.gameObject.SetActive(!isEditor);
            applyPresetButton.gameObject.SetActive(!isEditor);
        }

        private float GetCameraSize(int index)
        {
            // An out-of-range index gives a fallback size of 60.
            if (index < 0 || index >= cameras.Length)
                return 60f;

            return cameras[index].orthographicSize * 2f;
        }

        /// <summary>
        /// An orthographic preset sets orthographicSize from cameraSize; a perspective one uses the
        /// same number as fieldOfView. So a perspective preset with cameraSize 60 sets a 60 degree
        /// field of view.
        /// </summary>
        private void ApplyPreset(int presetIndex)
        {
            if (presets == null || presetIndex < 0 || presetIndex >= presets.Count || selectedCamera < 0)
                return;

            var preset = presets[presetIndex];
            var cam = cameras[selectedCamera];
            cam.transform.localPosition = preset.position;
            cam.transform.localEulerAngles = preset.rotation;
            cam.orthographic = preset.isOrthographic;
            if (preset.isOrthographic)
                cam.orthographicSize = preset.cameraSize;
            else
                cam.fieldOfView = preset.cameraSize;
            // Re-selecting the same camera refreshes the size slider and makes the preset's
            // position the new origin for the distance slider.
            UpdateCameraControls(selectedCamera);
        }

        private void OnPresetChanged(int index)
        {
            selectedPreset = index;
        }

        private void OnApplyPreset()
        {
            // The preset index is read from the dropdown at click time.
            ApplyPreset(presetsDropdown.value);
        }

        /// <summary>
        /// A rescan replaces the camera array and always selects index 0.
        /// </summary>
        private void OnEnumerateCamerasClick()
        {
            cameras = FindObjectsOfType<Camera>();
            EnumerateCameras();
            UpdateCameraControls(0);
        }

        /// <summary>
        /// Only logs the save; the presets list and dropdown are not reloaded here.
        /// </summary>
        private void OnPresetSaved()
        {
            UALogService.Instance.Log("Preset saved");
        }

        /// <summary>
        /// For example, a value of 10 places the camera at originalPosition minus ten times its
        /// forward vector.
        /// </summary>
        private void OnCameraDistanceChanged(float value)
        {
            if (selectedCamera < 0 || selectedCamera >= cameras.Length)
                return;

            // The camera moves back along its forward axis from where it stood when it was selected.
            cameras[selectedCamera].transform.localPosition = originalPosition - cameras[selectedCamera].transform.forward * value;
            cameraDistanceLabel.text = $"Distance: {value.ToString(CultureInfo.InvariantCulture.NumberFormat)}";
        }

        private void OnCameraSizeChanged(float value)
        {
            if (selectedCamera < 0 || selectedCamera >= cameras.Length)
                return;

            // The slider holds twice the orthographic size, so a value of 10 sets orthographicSize
            // to 5.
            cameras[selectedCamera].orthographicSize = value / 2f;
            cameraSizeLabel.text = $"Size: {value.ToString(CultureInfo.InvariantCulture.NumberFormat)}";
        }

        private void OnCameraChanged(int index)
        {
            UpdateCameraControls(index);
        }
    }
}
