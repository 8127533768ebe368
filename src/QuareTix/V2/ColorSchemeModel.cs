/*
 * Bridges JSON colour data and the live colour schemes held by ColorSchemeManager. The
 * ColorSchemes property reads and writes the manager's own list, so every edit made here changes
 * that shared state. Its setter only copies presets into schemes that already exist. PopulateData
 * trims the list to its first scheme. Then, for each preset entry, it finds or creates a preset of
 * that name in that scheme, fills three colours from CalculateColors and makes the preset active.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using QuareTix.ColorSchemeEditor;
using UnityEngine;

namespace QuareTix.V2
{
    public class ColorSchemeModel : WidgetModel
    {
        /// <summary>
        /// Loaded data puts the saved presets back into the live schemes with the same id.
        /// </summary>
        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Replace)]
        public List<ColorScheme> ColorSchemes
        {
            get { return ColorSchemeManager.Instance.colorSchemes; }
            set
            {
                // Entries whose id has no live scheme are skipped, and the list object itself is
                // never replaced. Each matched scheme takes the saved preset list and re-applies
                // its own active index.
                foreach (var saved in value)
                {
                    var scheme = ColorSchemeManager.GetScheme(saved.id);
                    if (scheme == null) continue;
                    scheme.presets = saved.presets;
                    scheme.SetActivePreset(scheme.activePreset);
                }
            }
        }

        /// <summary>
        /// Every preset that PopulateData reads is written into this first scheme.
        /// </summary>
        private ColorScheme CurrentColorScheme => this.ColorSchemes[0];

        internal void PopulateData(JToken colorSchemes)
        {
            // Drops every scheme after the first from the manager's list. It expects at least one
            // scheme, because RemoveRange with index 1 throws on an empty list.
            this.ColorSchemes.RemoveRange(1, this.ColorSchemes.Count - 1);
            foreach (var schemeJson in (JArray)colorSchemes)
            {
                foreach (var presetJson in schemeJson["presets"])
                {
                    // Names are trimmed before matching, so " Night " and "Night" land on the same
                    // preset. A preset entry with no name throws at Trim.
                    var (preset, scheme) = this.AddOrFindPreset(((string)presetJson["name"]).Trim(), 
                        (string)presetJson["primaryColor"], (string)presetJson["secondaryColor"]);
                    if (scheme != this.CurrentColorScheme)
                    {
                        scheme.presets.Remove(preset);
                        continue;
                    }
                    // Base colors come from the scheme entry, replaced by the preset's where it has
                    // them; each goes to the preset's colour of the target named after its role.
                    CalculateColors(
                        (string)schemeJson["primaryColor"], 
                        (string)schemeJson["secondaryColor"],
                        (string)schemeJson["backgroundColor"], 
                        (string)presetJson["primaryColor"], 
                        (string)presetJson["secondaryColor"],
                        out var primaryColor, out var secondaryColor, out var backgroundColor);
                    this.CurrentColorScheme.SetColor(preset, "primary._Color", primaryColor);
                    this.CurrentColorScheme.SetColor(preset, "secondary._Color", secondaryColor);
                    this.CurrentColorScheme.SetColor(preset, "background._Color", backgroundColor);
                    // The preset is applied and the listeners refreshed once per matching preset,
                    // so the last match wins.
                    this.CurrentColorScheme.SetActivePreset(this.CurrentColorScheme.presets.IndexOf(preset));
                }
            }
        }

        private (ColorSchemePreset preset, ColorScheme scheme) AddOrFindPreset(string name, string primaryColor, string secondaryColor)
        {
            // Matches on id, so a name repeated in the data reuses one preset and later entries
            // overwrite its colours.
            var preset = this.CurrentColorScheme.presets.Find(p => p.id == name);
            if (preset == null)
            {
                this.CurrentColorScheme.AddPreset();
                // AddPreset appends, so the new preset is the last entry.
                preset = this.CurrentColorScheme.presets[this.CurrentColorScheme.presets.Count - 1];
                preset.id = name;
            }
            return (preset, this.CurrentColorScheme);
        }

        private static void CalculateColors(string schemePrimary, string schemeSecondary, string schemeBackground,
            string presetPrimary, string presetSecondary, out Color primary, out Color secondary, out Color background)
        {
            // A preset colour wins over the scheme's only when it is non-null. A preset with
            // primary "#FF0000" and a null secondary gets that primary and the scheme entry's
            // secondary. The background always comes from the scheme entry.
            ColorUtility.TryParseHtmlString(presetPrimary ?? schemePrimary, out primary);
            ColorUtility.TryParseHtmlString(presetSecondary ?? schemeSecondary, out secondary);
            ColorUtility.TryParseHtmlString(schemeBackground, out background);
        }
    }
}
