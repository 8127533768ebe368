/*
 * Keeps the saved camera presets in one asset. Instance loads that asset from Resources under the
 * type's name on first use and caches it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DevMenu {
    public class StaticCameraPresetsStorage : ScriptableObject {
        [SerializeField]
        private List<CameraPreset> cameraPresets;

        public List<CameraPreset> CameraPresets
        {
            get { return cameraPresets; }
        }

        private static StaticCameraPresetsStorage cachedInstance = null;

        public static StaticCameraPresetsStorage Instance {
            get {
                // Unity's null check also treats a destroyed asset as null, so it is loaded again;
                // if nothing is found, Instance stays null.
                if (cachedInstance == null) {
                    cachedInstance = Resources.Load<StaticCameraPresetsStorage>(nameof(StaticCameraPresetsStorage));
                }
                return cachedInstance;
            }
        }
    }
}
