/*
 * Describes what a color scheme paints and how its color ids are formed: a target's id joined by a
 * dot to a shader parameter name. Trail and sprite targets use fixed parameter lists. Other types
 * use their material set's display params, which are rebuilt from each adapter's applied
 * parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace QuareTix.ColorSchemeEditor;

[Serializable]
public class Target
{
    private const char IdSeparator = '.';

    private static readonly List<string> TrailParams = new()
    {
        "_TrailColor",
        "_EndColor",
        "_StartColor"
    };

    private static readonly List<string> SpriteParams = new()
    {
        "sprite",
        "_Color",
        "_ColorInner",
        "_ColorOuter"
    };

    public string displayName;
    public string id;
    public TargetTypes type;
    public MaterialSet materialSet;

    public List<string> ShaderParams => type switch
    {
        TargetTypes.TrailRenderer => TrailParams,
        TargetTypes.SpriteRenderer => SpriteParams,
        _ => materialSet.displayParams
    };

    public string GetColorId(int paramIndex)
    {
        // Example: a SpriteRenderer target with id Hull and index 2 gives Hull._ColorInner. An
        // index outside ShaderParams throws.
        return GetColorId(ShaderParams[paramIndex]);
    }
    
    public string GetColorId(string paramName)
    {
        return id + IdSeparator + paramName;
    }
    
    public static string ColorIdToTargetId(string colorId)
    {
        // Everything before the first dot is taken as the target id, so Hull._Color yields Hull.
        return colorId.Split(IdSeparator)[0];
    }
}

[Serializable]
public class MaterialSet
{
    public List<MaterialAdapter> adapters = new() { new MaterialAdapter() };
    public List<string> displayParams = new() { "_Color" };

    /// <summary>
    /// Drops leading underscores for display, e.g. _Color becomes Color.
    /// </summary>
    public List<string> DisplayNames => displayParams.Select(p => p.TrimStart('_')).ToList();

    public Material[] Materials => adapters.Select(a => a.material).ToArray();

    public void RecalculateDisplayParams(ColorScheme colorScheme, Target target)
    {
        displayParams = adapters.Select(a => a.appliedParameter).ToList();
        ColorSchemeManager.ApplyColorToMaterials(colorScheme, target.id);
    }
}
