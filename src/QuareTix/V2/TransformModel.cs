/*
 * Edits a Unity Transform's local position, rotation and scale through three Vector3Model
 * children. Setting Transform copies its current values into the children without firing their
 * callbacks. Later SetValue calls on a child write back to the Transform through Apply and then
 * raise onChange.
 */
using Newtonsoft.Json;
using QuareTix.Constants;
using UnityEngine;

namespace QuareTix.V2
{
    public class TransformModel : WidgetModel
    {
        [JsonIgnore] public System.Action onChange;

        private string label;
        private Transform transform;

        /// <summary>
        /// The three vectors being edited; a change is applied to the Transform.
        /// </summary>
        [JsonIgnore] public Vector3Model position = new Vector3Model { Label = Labels.LocalPosition };
        [JsonIgnore] public Vector3Model rotation = new Vector3Model { Label = Labels.LocalRotation };
        [JsonIgnore] public Vector3Model scale = new Vector3Model { Label = Labels.LocalScale, DefaultValue = Vector3.one };

        public TransformModel()
        {
            // Each handler captures which Transform property its vector writes, so Apply itself
            // stays generic.
            position.onChange += v => Apply(t => t.localPosition = v);
            rotation.onChange += v => Apply(t => t.localEulerAngles = v);
            scale.onChange += v => Apply(t => t.localScale = v);
        }

        public string Label { get => label; set => label = value; }
        [JsonIgnore]
        public Transform Transform
        {
            get => transform;
            set
            {
                transform = value;
                // Assigning Value rather than calling SetValue keeps this copy from writing
                // straight back or raising onChange.
                position.Value = value.localPosition;
                rotation.Value = value.localEulerAngles;
                scale.Value = value.localScale;
            }
        }

        public Vector3 LocalPosition { get => position.Value; set => position.SetValue(value); }
        public Vector3 LocalRotation { get => rotation.Value; set => rotation.SetValue(value); }
        public Vector3 LocalScale { get => scale.Value; set => scale.SetValue(value); }

        private void Apply(System.Action<Transform> change)
        {
            // With no Transform assigned, edits stay in the vectors and onChange still fires.
            if (transform != null)
                change(transform);
            onChange?.Invoke();
        }
    }
}
