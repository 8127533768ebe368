using Newtonsoft.Json;
using UnityEngine;

namespace QuareTix.V2
{
    public class TransformModel : WidgetModel
    {
        [JsonIgnore] public System.Action onChange;

        private string label;
        private Transform transform;
        private Vector3 localPosition;
        private Vector3 localRotation;
        private Vector3 localScale;

        public string Label { get => null; set { } }
        /// <summary>
        /// The Transform reference is not saved. Only the three local vectors are stored as plain
        /// values.
        /// </summary>
        [JsonIgnore] public Transform Transform { get => null; set { } }

        public Vector3 LocalPosition { get => default; set { } }
        /// <summary>
        /// Rotation is kept as a Vector3 of angles rather than a Quaternion.
        /// </summary>
        public Vector3 LocalRotation { get => default; set { } }
        public Vector3 LocalScale { get => default; set { } }
    }
}
