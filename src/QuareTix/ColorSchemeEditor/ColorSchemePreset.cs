/*
 * Stores one preset's colors keyed by color id. The dictionary is mirrored into two parallel lists
 * for Unity serialization, which does not handle dictionaries, and rebuilt after load; JSON uses
 * the dictionary directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using Object = UnityEngine.Object;

namespace QuareTix.ColorSchemeEditor;

[Serializable]
public class ColorSchemePreset : ISerializationCallbackReceiver
{
    [JsonIgnore] public string displayName;
    public string id;
    public Dictionary<string, Color> colors = new();

    [JsonIgnore] [SerializeField] private List<string> colorKeys;
    [JsonIgnore] [SerializeField] private List<Color> colorVals;

    public Color GetColor(string colorId)
    {
        return colors.TryGetValue(colorId, out Color color) ? color : Color.white;
    }

    public void SetColor(string colorId, Color color)
    {
        colors[colorId] = color;
    }

    public void OnAfterDeserialize()
    {
        // Zip pairs keys and values by position, so if the lists differ in length the extra
        // entries are dropped.
        colors = colorKeys.Zip(colorVals, (key, color) => (key, color)).ToDictionary(p => p.key, p => p.color);
    }

    public void OnBeforeSerialize()
    {
        colorKeys = colors.Keys.ToList();
        colorVals = colors.Values.ToList();
    }
}
