/*
 * Holds every colour scheme in one asset and passes edits on to listeners through two static
 * events. ColorChanged first writes the changed colour into the target's materials and then raises
 * OnColorChanged. PresetChanged only raises OnPresetChanged, where null means all schemes.
 */
using System;
using System.Collections.Generic;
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

    /// <summary>
    /// The asset loads on first access, or again after the cached reference turns null, and must be
    /// named ColorSchemeManager inside a Resources folder.
    /// </summary>
    public static ColorSchemeManager Instance => instance == null ? instance = Resources.Load<ColorSchemeManager>(nameof(ColorSchemeManager)) : instance;

    public static ColorScheme GetScheme(string colorSchemeId)
    {
        // Find returns the first match, or null when no scheme has the id.
        return Instance.colorSchemes.Find(s => s.id == colorSchemeId);
    }

    public static void PresetChanged(ColorScheme colorScheme = null)
    {
        OnPresetChanged?.Invoke(colorScheme);
    }

    public static void ColorChanged(ColorScheme colorScheme, string colorId)
    {
        ApplyColorToMaterials(colorScheme, Target.ColorIdToTargetId(colorId));
        OnColorChanged?.Invoke(colorScheme, colorId);
    }

    /// <summary>
    /// targetId is optional and defaults to null.
    /// </summary>
    public static void ApplyColorToMaterials(ColorScheme colorScheme, string targetId = null)
    {
        // A null targetId updates the materials of every target; otherwise only targets with that
        // id are updated.
        foreach (Target target in colorScheme.targets.FindAll(t => targetId == null || t.id == targetId))
        {
            foreach (MaterialAdapter adapter in target.materialSet.adapters.FindAll(a => a.material != null))
            {
                // Adapters without a material are skipped; each colour id is the target id, a dot,
                // then the parameter name.
                adapter.material.SetColor(adapter.appliedParameter, colorScheme.GetColor(target.GetColorId(adapter.appliedParameter)));
            }
        }
    }
}
