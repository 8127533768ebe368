/*
 * Holds a text field's label, value and placeholder, and forwards each edit to one callback. The
 * placeholder and callback stay out of JSON.
 */
using System;
using Newtonsoft.Json;
using UnityEngine.Events;

namespace QuareTix.V2
{
    public class InputModel : WidgetModel
    {
        [JsonIgnore]
        public Action<string> onChange;

        private string label;
        private string value;
        private string placeholder;

        public InputModel(string label, UnityAction<string> setValue)
        {
            this.label = label;
            this.onChange = val => setValue?.Invoke(val);
        }

        public string Label
        {
            get { return label; }
            set { label = value; }
        }

        public string Value
        {
            get { return value; }
            set { this.value = value; }
        }

        /// <summary>
        /// placeholder text when input is empty
        /// </summary>
        [JsonIgnore]
        public string Placeholder
        {
            get { return placeholder; }
            set{ placeholder = value; }
        }

        /// <summary>
        /// Any text is accepted as is, empty included, unlike the numeric inputs, which drop text
        /// that does not parse. The value is stored before the callback runs, so it already reads
        /// the new text.
        /// </summary>
        public void OnValueChanged(string text)
        {
            this.value = text;
            this.onChange?.Invoke(text);
        }
    }
}
