/*
 * Reads and writes the single color of the TextMesh on the target, which must be a Component.
 */
using UnityEngine;
using Object = UnityEngine.Object;

namespace ColorSchemeEditor
{
    public class TextMeshColorAccess : IColorAccess
    {
        /// <summary>
        /// Has no initializer, so it reads false.
        /// </summary>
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
            TextMesh textMesh = (target as Component).GetComponent<TextMesh>();
            // An empty array sets black, and any colors beyond the first are ignored.
            textMesh.color = (colors.Length == 0) ? Color.black : colors[0];
        }

        public Color[] GetColor(Object target)
        {
            TextMesh textMesh = (target as Component).GetComponent<TextMesh>();
            return new Color[1]
            {
                textMesh.color
            };
        }

        public string GetColorFieldNameByIndex(int index)
        {
            // The same name is returned for any index.
            return "TextMesh.color";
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
