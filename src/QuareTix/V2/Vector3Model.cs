/*
 * Holds a 3D vector for a widget and falls back to DefaultValue while unset. The Value setter
 * stores quietly, while SetValue stores and raises onChange.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace QuareTix.V2
{
    public class Vector3Model : WidgetModel
    {
        [JsonIgnore] public System.Action<Vector3> onChange;

        private string label;
        /// <summary>
        /// Null means unset, so a DefaultValue such as TransformModel's Vector3.one scale shows
        /// until a value is stored.
        /// </summary>
        private Vector3? value;

        public string Label { get => label; set => label = value; }
        /// <summary>
        /// Until a value is set, this is DefaultValue.
        /// </summary>
        public Vector3 Value { get => value ?? DefaultValue; set => this.value = value; }
        public Vector3 DefaultValue { get; set; }

        public void SetValue(Vector3 newValue)
        {
            value = newValue;
            onChange?.Invoke(newValue);
        }
    }
}
