using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using QuareTix.ColorSchemeEditor;

namespace QuareTix.V2
{
    public class ColorSchemeModel : WidgetModel
    {
        public List<ColorScheme> ColorSchemes
        {
            get { return ColorSchemeEditorBehaviour.ColorSchemes; }
        }

        /// <summary>
        /// Rebuilds saved presets from the color scheme JSON array; a token that is not a JArray
        /// throws on the cast.
        /// </summary>
        internal void PopulateData(JToken colorSchemes)
        {
            // Keeps only the first scheme; throws if the list is empty, since the count would be
            // negative.
            QuareTixData.Data.colorSchemes.RemoveRange(1, QuareTixData.Data.colorSchemes.Count - 1);
            foreach (var schemeJson in (JArray)colorSchemes)
            {
                foreach (var presetJson in schemeJson["presets"])
                {
                    var (preset, scheme) = ColorSchemeEditorBehaviour.AddOrFindPreset(((string)presetJson["name"]).Trim(), 
                        (string)presetJson["primaryColor"], (string)presetJson["secondaryColor"]);
                    // Presets that resolve to a scheme other than the current one are dropped
                    // again, so only the current scheme keeps loaded presets.
                    if (scheme != ColorSchemeEditorBehaviour.CurrentColorScheme)
                    {
                        scheme.presets.Remove(preset);
                        continue;
                    }
                    // Base colors come from the scheme entry and offsets from the preset; the
                    // results replace the current scheme's colors.
                    ColorSchemeEditorBehaviour.CalculateColors(
                        (string)schemeJson["primaryColor"], 
                        (string)schemeJson["secondaryColor"],
                        (string)schemeJson["backgroundColor"], 
                        (string)presetJson["primaryColor"], 
                        (string)presetJson["secondaryColor"],
                        out var primaryColor, out var secondaryColor, out var backgroundColor);
                    ColorSchemeEditorBehaviour.CurrentColorScheme.primaryColor = primaryColor;
                    ColorSchemeEditorBehaviour.CurrentColorScheme.secondaryColor = secondaryColor;
                    ColorSchemeEditorBehaviour.CurrentColorScheme.backgroundColor = backgroundColor;
                    // Colors are regenerated and the panel refreshed once per matching preset, so
                    // the last match wins.
                    ColorSchemeEditorBehaviour.CurrentColorScheme.GenerateColorsData();
                    QuareTix.RefreshPanelUser();
                }
            }
        }
    }
}
