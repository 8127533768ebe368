using UnityEngine;

namespace DevMenu {
    /// <summary>
    /// Marks a camera whose placement is kept as presets.
    /// </summary>
    [RequireComponent(typeof(Camera))]
    public class StaticCamera : MonoBehaviour {
    }
}
