// Stand-in for the Unity engine's UnityEngine.UI graphics: Graphic, Text, Image, RawImage, Outline/Shadow, LayoutElement.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] private Color m_Color = Color.white;

        public virtual Color color { get => m_Color; set => m_Color = value; }
    }

    public class Text : Graphic, IPlayerControl
    {
        [SerializeField] private string m_Text = string.Empty;

        public virtual string text { get => m_Text; set => m_Text = value ?? string.Empty; }

        public string Describe() => $"text=\"{text?.Replace("\n", "\\n")}\"";

        public void Set(string value) => text = value;
    }

    public class Image : Graphic, IPlayerControl
    {
        [SerializeField] private Sprite m_Sprite;

        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }

        public string Describe() => "color=" + color;

        public void Set(string value) { }
    }

    /// <summary>
    /// Carries only the color from Graphic, unlike Unity's RawImage, which also has texture and
    /// uvRect.
    /// </summary>
    public class RawImage : Graphic
    {
    }

    public class Shadow : UIBehaviour
    {
        [SerializeField] private Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);
        [SerializeField] private Vector2 m_EffectDistance = new Vector2(1f, -1f);

        public Color effectColor { get => m_EffectColor; set => m_EffectColor = value; }

        public Vector2 effectDistance { get => m_EffectDistance; set => m_EffectDistance = value; }
    }

    public class Outline : Shadow
    {
    }

    public class LayoutElement : UIBehaviour
    {
        [SerializeField] private float m_PreferredHeight = -1f;

        public virtual float preferredHeight { get => m_PreferredHeight; set => m_PreferredHeight = value; }
    }
}
