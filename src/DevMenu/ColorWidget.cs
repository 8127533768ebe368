/*
 * Holds a widget's current color and a callback taking a Color.
 */
using UnityEngine;
using UnityEngine.Events;

namespace DevMenu
{
    public class ColorWidget : Widget
    {
        public Color CurrentColor;
        public UnityAction<Color> OnChange;
    }
}
