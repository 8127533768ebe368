/*
 * Reads and writes the color of the UI Image on the target.
 */
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace ColorSchemeEditor
{
    public class UiImageColorAccess : IColorAccess
    {
        public bool IsGradientApplicable { get; }

        public int ColorsCount
        {
            get
            {
                return 1;
            }
        }

        public void SetColor(Object target, Color[] colors)
        {
            // The null-conditional only skips GetComponent. A null or non-Component target still
            // leaves image null, and the next line throws.
            Image image = (target as Component)?.GetComponent<Image>();
            // An empty array sets black, and any colors beyond the first are ignored.
            image.color = (colors.Length == 0) ? Color.black : colors[0];
        }

        public Color[] GetColor(Object target)
        {
           var image = (target as Component)?.GetComponent<Image>();
            // Returns one entry, matching ColorsCount.
            return new Color[] { image.color };
        }

        public string GetColorFieldNameByIndex(int index)
        {
            return "UnityEngine.UI.Image.color";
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
