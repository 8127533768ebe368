/*
 * Serializable named set of colors plus an optional gradient, which ColorScheme applies to its
 * target.
 */
using System;
using UnityEngine;

namespace ColorSchemeEditor
{
    [Serializable]
    public class ColorSchemePreset
    {
        public string PresetAlias;

        public Color[] Colors;

        public Gradient Gradient;

        [HideInInspector]
        public bool IsFolded;
    }
}
