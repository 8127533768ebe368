using System;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Events;

namespace QuareTix.V2
{
    /// <summary>
    /// A model for displaying color options in a widget.
    /// </summary>
    public class ColorModel : WidgetModel
    {
        /// <summary>
        /// Fires when the value is changed
        /// </summary>
        [JsonIgnore] public Action<Color> onChange;

        /// <summary>
        /// Label text.
        /// </summary>
        private string label;
    
        /// <summary>
        /// The current color.
        /// </summary>
        private Color value;
    
        /// <summary>
        /// Whether the color widgets are collapsed or not.
        /// </summary>
        private bool isCollapsed = true;
    
        /// <summary>
        /// Kept apart from Value so a reset has a colour to go back to.
        /// </summary>
        public Color DefaultColor { get; set; }
    
        public ColorModel(string label, Color color, UnityAction<Color> onChange)
        {
            this.label = label;
            this.value = color;
            DefaultColor = color;
            this.onChange = c => onChange?.Invoke(c);
        }

        public string Label
        {
            get => label;
            set => label = value;
        }

        public Color Value
        {
            get => value;
            set => this.value = value;
        }
        
        /// <summary>
        /// Collapse state is display only and never saved, so each session starts collapsed.
        /// </summary>
        [JsonIgnore]
        public bool IsCollapsed
        {
            get => isCollapsed;
            set => isCollapsed = value;
        }

        public void OnValueChanged(Color color)
        {
            value = color;
            onChange?.Invoke(color);
        }
    }
}
