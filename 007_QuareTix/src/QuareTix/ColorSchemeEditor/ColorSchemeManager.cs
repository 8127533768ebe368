using System;
using System.Collections.Generic;
using Modules.General.Extensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;
using UnityEngine.Serialization;

namespace QuareTix.ColorSchemeEditor;


/// <summary>
/// Asset holding all colour schemes; the static events reach every subscriber across the menu.
/// </summary>
[CreateAssetMenu(menuName = "QuareTix/Scheme Manager", fileName = "Color Scheme Manager")]
public class ColorSchemeManager : ScriptableObject
{
    public static event Action<ColorScheme, string> OnColorChanged;
    public static event Action<ColorScheme> OnPresetChanged;

    public List<ColorScheme> colorSchemes;

    private static ColorSchemeManager instance;

    public static ColorSchemeManager Instance => null;

    public static ColorScheme GetScheme(string colorSchemeId)
    {
        return null;
    }

    public static void PresetChanged(ColorScheme colorScheme = null)
    {
    }

    public static void ColorChanged(ColorScheme colorScheme, string targetId)
    {
    }

    /// <summary>
    /// targetId is optional and defaults to null.
    /// </summary>
    public static void ApplyColorToMaterials(ColorScheme colorScheme, string targetId = null)
    {
    }
}
