using System;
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
        /// Name suggests the alias is made non-empty and distinct from existing preset aliases
        /// before saving.
        /// </summary>
        private string MakeUniqueNonEmptyAlias(string alias) { return default; }

        private void Save() {}
    }
}
