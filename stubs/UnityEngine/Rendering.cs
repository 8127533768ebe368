// Stand-in for the Unity engine's renderers and materials: Renderer with its property block, LineRenderer, TextMesh, Material, Gradient.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetColor(string name, Color value) => colors[name] = value;
    }

    /// <summary>
    /// Empty in this stub, unlike Unity's Gradient, which holds colour and alpha keys and can
    /// evaluate a colour at a point.
    /// </summary>
    [Serializable]
    public class Gradient
    {
    }

    /// <summary>Per-renderer colour overrides by shader property name; an absent colour reads as clear.</summary>
    public sealed class MaterialPropertyBlock
    {
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetColor(string name, Color value) => colors[name] = value;

        public Color GetColor(string name) => colors.TryGetValue(name, out Color value) ? value : default;

        public void Clear() => colors.Clear();

        internal void CopyTo(MaterialPropertyBlock dest)
        {
            dest.colors.Clear();
            foreach (KeyValuePair<string, Color> pair in colors)
            {
                dest.colors[pair.Key] = pair.Value;
            }
        }

        public override string ToString() => string.Join(" ", colors.Select(p => $"{p.Key}={p.Value}"));
    }

    public class Renderer : Component, IPlayerControl
    {
        private readonly MaterialPropertyBlock block = new MaterialPropertyBlock();

        public void GetPropertyBlock(MaterialPropertyBlock properties) => block.CopyTo(properties);

        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            if (properties == null)
            {
                block.Clear();
            }
            else
            {
                properties.CopyTo(block);
            }
        }

        public virtual string Describe() => block.ToString();

        public void Set(string value) { }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        public Color startColor { get; set; } = Color.white;

        public Color endColor { get; set; } = Color.white;

        public override string Describe() => $"startColor={startColor} endColor={endColor}";
    }

    public class TextMesh : Component, IPlayerControl
    {
        public string text { get; set; } = string.Empty;

        public Color color { get; set; } = Color.white;

        public string Describe() => $"text=\"{text?.Replace("\n", "\\n")}\" color={color}";

        public void Set(string value) => text = value;
    }
}
