using UnityEngine;

namespace DevMenu {
    /// <summary>
    /// Moves the camera it sits on; the presets read the resulting transform.
    /// </summary>
    public class CustomCameraController : MonoBehaviour {
    }
}
