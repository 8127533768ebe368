using System;
using System.Collections.Generic;
using Modules.General.Extensions;
using Newtonsoft.Json;
using UnityEngine;

namespace QuareTix.ColorSchemeEditor;

[Serializable]
public class Target
{
    /// <summary>
    /// Separator between target id and parameter name in colour ids, as in "targetId._Color".
    /// </summary>
    private const char IdClue = '.';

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

    public List<string> ShaderParams => null;

    public string GetColorId(int paramIndex)
    {
        return null;
    }
    
    public string GetColorId(string paramName)
    {
        return null;
    }
    
    public static string ColorIdToTargetId(string colorId)
    {
        return null;
    }
}

[Serializable]
public class MaterialSet
{
    /// <summary>
    /// A new set starts with one adapter and "_Color" as its display parameter, which the
    /// adapter-count rules in ColorScheme rely on.
    /// </summary>
    public List<MaterialAdapter> adapters = new() { new MaterialAdapter() };
    public List<string> displayParams = new() { "_Color" };

    public List<string> DisplayNames => null;

    public Material[] Materials => null;

    public void RecalculateDisplayParams(ColorScheme colorScheme, Target target)
    {
    }
}
