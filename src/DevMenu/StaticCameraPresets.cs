using System;
using System.Collections.Generic;
using UnityEngine;

namespace DevMenu {
    /// <summary>
    /// Presets are captured from the StaticCamera and CustomCameraController on the same object.
    /// </summary>
    [RequireComponent(typeof(StaticCamera), typeof(CustomCameraController))]
    public class StaticCameraPresets : MonoBehaviour {
        [SerializeField, TextArea(1, 10)]
        private string aliasEditor;
        [SerializeField]
        [Button]
        private string save;

        public event Action OnPresetSaved;

        /// <summary>
        /// Makes the alias non-empty and distinct from existing preset aliases before saving.
        /// </summary>
        private string MakeUniqueNonEmptyAlias(string alias) {
            string baseAlias = string.IsNullOrWhiteSpace(alias) ? "Preset" : alias.Trim();
            string unique = baseAlias;
            List<CameraPreset> presets = StaticCameraPresetsStorage.Instance.CameraPresets;
            for (int i = 1; presets.Exists(preset => preset.alias == unique); i++) {
                unique = baseAlias + " " + i;
            }
            return unique;
        }

        /// <summary>
        /// The size is the orthographic size for an orthographic camera, else its field of view.
        /// </summary>
        private void Save() {
            Camera camera = GetComponent<Camera>();
            StaticCameraPresetsStorage.Instance.CameraPresets.Add(new CameraPreset {
                position = transform.position,
                rotation = transform.eulerAngles,
                isOrthographic = camera.orthographic,
                cameraSize = camera.orthographic ? camera.orthographicSize : camera.fieldOfView,
                alias = MakeUniqueNonEmptyAlias(aliasEditor)
            });
            OnPresetSaved?.Invoke();
        }
    }
}
