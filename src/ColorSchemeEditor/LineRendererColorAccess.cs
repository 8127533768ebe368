/*
 * Reads and writes the start and end colors of the LineRenderer on the target, which must be a
 * Component. Gradients are ignored.
 */
using UnityEngine;
using Object = UnityEngine.Object;

namespace ColorSchemeEditor
{
    public class LineRendererColorAccess : IColorAccess
    {
        /// <summary>
        /// Has no initializer, so it reads false.
        /// </summary>
        public bool IsGradientApplicable { get; }

        public int ColorsCount
        {
            get
            {
                return 2;
            }
        }

        public void SetColor(Object target, Color[] colors)
        {
            Component component = target as Component;
            component.GetComponent<LineRenderer>().startColor =colors[0];
            // A single color paints both ends. For example, [red] gives red to red, while [red,
            // blue] gives red to blue. An empty array throws at colors[0].
            var endColor = colors[0];
            if (colors.Length > 1)
            {
                endColor = colors[1];
            }
            component.GetComponent<LineRenderer>().endColor = endColor;
            component.GetComponent<LineRenderer>().startColor = colors[0];

        }

        public Color[] GetColor(Object target)
        {
            LineRenderer lineRenderer = (target as Component).GetComponent<LineRenderer>();
            return new Color[2]
            {
                lineRenderer.startColor,
                lineRenderer.endColor
            };
        }

        public string GetColorFieldNameByIndex(int index)
        {
            if (index == 0)
            {
                return "LineRenderer.startColor";
            }
            // Every index other than 0, negatives included, maps to endColor.
            return "LineRenderer.endColor";
        }

        public void SetGradient(Object target, Gradient gradient)
        {
        }

        public Gradient GetGradient(Object target)
        {
            return null;
        }
    }
}
