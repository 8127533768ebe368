// Stand-in for the third-party UI colour picker component (ColorPicker): the picked colour shown in its
// colour image, set from code without notice, and picked by the user (the Player's `set`) with notice.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class ColorPicker : MonoBehaviour, IPlayerControl
{
    [SerializeField]
    private Image spriteColorImage;

    public event Action<Color> ColorPickerChanged;

    public Image SpriteColorImage => spriteColorImage;

    /// <summary>Shows the colour on every channel without raising ColorPickerChanged.</summary>
    public void DischargeValues(Color color) => OnColorChanged(color);

    public void OnColorChanged(Color color) => spriteColorImage.color = color;

    public string Describe() => "picker=" + spriteColorImage.color;

    /// <summary>A pick by the user: "#RRGGBB", "#RRGGBBAA", or one channel as "Hue 0.5" (0..1).</summary>
    public void Set(string value)
    {
        Color color = spriteColorImage.color;
        string[] parts = value.Trim().Split(' ');
        if (parts.Length == 2)
        {
            color = WithChannel(color, (ColorValues)Enum.Parse(typeof(ColorValues), parts[0], true), float.Parse(parts[1], CultureInfo.InvariantCulture));
        }
        else
        {
            string hex = value.Trim().TrimStart('#');
            float Channel(int i) => i * 2 < hex.Length ? int.Parse(hex.Substring(i * 2, 2), NumberStyles.HexNumber) / 255f : 1f;
            color = new Color(Channel(0), Channel(1), Channel(2), Channel(3));
        }

        OnColorChanged(color);
        ColorPickerChanged?.Invoke(color);
    }

    private static Color WithChannel(Color color, ColorValues channel, float value)
    {
        if (channel <= ColorValues.A)
        {
            color[(int)channel] = value;
            return color;
        }

        Color.RGBToHSV(color, out float h, out float s, out float v);
        h = channel == ColorValues.Hue ? value : h;
        s = channel == ColorValues.Saturation ? value : s;
        v = channel == ColorValues.Value ? value : v;
        Color rgb = Color.HSVToRGB(h, s, v);
        rgb.a = color.a;
        return rgb;
    }
}
