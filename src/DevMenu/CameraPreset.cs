/*
 * Serializable camera setup: position, rotation as a Vector3, projection mode, size and alias.
 */
using UnityEngine;

namespace DevMenu
{
    [System.Serializable]
    public class CameraPreset
    {
        public Vector3 position;
        public Vector3 rotation;
        public bool isOrthographic;
        public float cameraSize;
        public string alias;
    }
}
