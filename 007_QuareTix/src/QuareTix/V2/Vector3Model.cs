using Newtonsoft.Json;
using UnityEngine;

namespace QuareTix.V2
{
    public class Vector3Model : WidgetModel
    {
        [JsonIgnore] public System.Action<Vector3> onChange;

        private string label;
        private Vector3 value;

        public string Label { get => null; set { } }
        public Vector3 Value { get => default; set { } }
        /// <summary>
        /// DefaultValue has no JsonIgnore, so it is written to the JSON along with Value.
        /// </summary>
        public Vector3 DefaultValue { get; set; }
    }
}
