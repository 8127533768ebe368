using TMPro;
using UnityEngine;
using Object = UnityEngine.Object;

namespace ColorSchemeEditor
{
    /// <summary>
    /// Up to four colors feed the TMP vertex gradient corners; index 0 also becomes the base color.
    /// </summary>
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
            Component val = target as Component;
            TextMeshPro obj = val.GetComponent<TextMeshPro>();
            // TextHelper supplies the values for indices beyond the array, so short arrays still
            // yield four corners.
            Color color = TextHelper.GetSafeValueByIndex(colors, 0);
            Color color2 = TextHelper.GetSafeValueByIndex(colors, 1);
            Color color3 = TextHelper.GetSafeValueByIndex(colors, 2);
            Color color4 = TextHelper.GetSafeValueByIndex(colors, 3);
            VertexGradient colorGradient = new VertexGradient(color, color2, color3, color4);
            obj.color = color;
            obj.colorGradient = colorGradient;
        }

        /// <summary>
        /// Returns only the base color, though SetColor takes four, so a read-back round trip loses
        /// the gradient corners.
        /// </summary>
        public Color[] GetColor(Object target)
        {
            Component val = target as Component;
            TextMeshPro component = val.GetComponent<TextMeshPro>();
            return new Color[1]
            {
                component.color
            };
        }

        public string GetColorFieldNameByIndex(int index)
        {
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
