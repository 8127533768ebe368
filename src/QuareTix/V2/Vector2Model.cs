/*
 * Holds a 2D vector for a widget and falls back to DefaultValue while unset. The Value setter
 * stores quietly, while SetValue stores and raises onChange.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace QuareTix.V2
{
    public class Vector2Model : WidgetModel
    {
        [JsonIgnore] public System.Action<Vector2> onChange;

        private string label;
        /// <summary>
        /// Null means unset, so DefaultValue shows through until a value is stored.
        /// </summary>
        private Vector2? value;

        public string Label { get => label; set => label = value; }
        /// <summary>
        /// Until a value is set, this is DefaultValue.
        /// </summary>
        public Vector2 Value { get => value ?? DefaultValue; set => this.value = value; }
        public Vector2 DefaultValue { get; set; }

        public void SetValue(Vector2 newValue)
        {
            value = newValue;
            onChange?.Invoke(newValue);
        }
    }
}
