using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using Object = UnityEngine.Object;

namespace QuareTix.ColorSchemeEditor;

/// <summary>
/// Preset colours keyed by colour id. Unity cannot serialise the dictionary, so colorKeys and
/// colorVals are the Unity-side copy; JSON skips them and uses colors.
/// </summary>
[Serializable]
public class ColorSchemePreset : ISerializationCallbackReceiver
{
    [JsonIgnore] public string displayName;
    public string id;
    public Dictionary<string, Color> colors;

    [JsonIgnore] [SerializeField] private List<string> colorKeys;
    [JsonIgnore] [SerializeField] private List<Color> colorVals;

    public Color GetColor(string colorId)
    {
        return Color.white;
    }

    public void SetColor(string colorId, Color color)
    {
    }

    public void OnAfterDeserialize()
    {
    }

    public void OnBeforeSerialize()
    {
    }
}
