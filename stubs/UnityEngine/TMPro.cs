// Stand-in for the TextMesh Pro package (TMPro): text components with a colour and a four-corner vertex gradient.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public struct VertexGradient
    {
        public Color topLeft;
        public Color topRight;
        public Color bottomLeft;
        public Color bottomRight;

        public VertexGradient(Color color)
        {
            topLeft = color;
            topRight = color;
            bottomLeft = color;
            bottomRight = color;
        }

        public VertexGradient(Color color0, Color color1, Color color2, Color color3)
        {
            topLeft = color0;
            topRight = color1;
            bottomLeft = color2;
            bottomRight = color3;
        }
    }

    public abstract class TMP_Text : Graphic, IPlayerControl
    {
        [SerializeField] private string m_text = string.Empty;
        [SerializeField] private VertexGradient m_fontColorGradient = new VertexGradient(Color.white);

        public virtual string text { get => m_text; set => m_text = value ?? string.Empty; }

        public VertexGradient colorGradient { get => m_fontColorGradient; set => m_fontColorGradient = value; }

        public string Describe() => $"text=\"{text?.Replace("\n", "\\n")}\" color={color}";

        public void Set(string value) => text = value;
    }

    public class TextMeshPro : TMP_Text
    {
    }
}
