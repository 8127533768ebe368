using UnityEngine;

namespace DevMenu {
    /// <summary>
    /// The camera controller the presets sit beside; the presets read the camera's transform.
    /// </summary>
    public class CustomCameraController : MonoBehaviour {
    }
}
