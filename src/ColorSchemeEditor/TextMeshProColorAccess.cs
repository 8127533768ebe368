/*
 * Writes up to four corner colors to the TextMeshPro on the target and sets its main color to the
 * top-left corner. Each corner is read through TextHelper.GetSafeValueByIndex.
 */
using TMPro;
using UnityEngine;
using Object = UnityEngine.Object;

namespace ColorSchemeEditor
{
    public class TextMeshProColorAccess : IColorAccess
    {
        public bool IsGradientApplicable { get; }

        public int ColorsCount
        {
            get
            {
                return 4;
            }
        }

        public void SetColor(Object target, Color[] colors)
        {
            TextMeshPro textMeshPro = (target as Component).GetComponent<TextMeshPro>();
            Color topLeft = TextHelper.GetSafeValueByIndex(colors, 0);
            Color topRight = TextHelper.GetSafeValueByIndex(colors, 1);
            Color bottomLeft = TextHelper.GetSafeValueByIndex(colors, 2);
            Color bottomRight = TextHelper.GetSafeValueByIndex(colors, 3);
            textMeshPro.color = topLeft;
            // VertexGradient takes its corners in the order top-left, top-right, bottom-left,
            // bottom-right.
            textMeshPro.colorGradient = new VertexGradient(topLeft, topRight, bottomLeft, bottomRight);
        }

        public Color[] GetColor(Object target)
        {
            TextMeshPro textMeshPro = (target as Component).GetComponent<TextMeshPro>();
            // Returns only the main color, so a snapshot taken from this target holds one entry
            // even though ColorsCount is 4.
            return new Color[1]
            {
                textMeshPro.color
            };
        }

        public string GetColorFieldNameByIndex(int index)
        {
            // The same name is returned for any index.
            return "TextMeshPro.color";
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
