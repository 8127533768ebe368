/*
 * Exercises the color scheme editor in two ways. The scene tests load DevContent, add the
 * ColorSchemeModel widget and drive its controls as a player would. They then check that
 * ColorSchemeListener components on an Image and a MeshRenderer take the colors of the scheme
 * registered as "main". The other tests call ColorScheme directly on a small scheme built by
 * NewScheme. They cover adding and removing presets, refusing an unknown target, dropping a
 * removed target's colors and rebuilding preset colors after serialization. The last test leaves
 * "main" on preset 0 so that later tests start from the same state.
 */
using System.Collections.Generic;
using QuareTix.ColorSchemeEditor;
using QuareTix.V2;
using Tests.Common;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.DevMenuV2Schemes
{
    public class ColorSchemeTests : SceneTest
    {
        /// <summary>
        /// Builds scheme "s" with a single preset and targets "a" (UiGraphic) and "b"
        /// (SpriteRenderer). Both targets go through AddTarget, so afterwards the preset already
        /// holds the key "a._Color"; the target-removal test relies on that key.
        /// </summary>
        private static ColorScheme NewScheme()
        {
            var scheme = new ColorScheme { id = "s", targets = new List<Target>(), presets = new List<ColorSchemePreset> { new ColorSchemePreset { id = "Preset1" } } };
            scheme.AddTarget(new Target { id = "a", type = TargetTypes.UiGraphic, materialSet = new MaterialSet() });
            scheme.AddTarget(new Target { id = "b", type = TargetTypes.SpriteRenderer, materialSet = new MaterialSet() });
            return scheme;
        }

        /// <summary>
        /// Finds the child at the slash-separated path under the view and sets its value through
        /// IPlayerControl. Dropdowns take an index as text and the color picker takes a hex color.
        /// </summary>
        private static void Pick(Component view, string path, string value) =>
            ((IPlayerControl)view.transform.Find(path).GetComponent(typeof(IPlayerControl))).Set(value);

        [Fact]
        public void ChoosingInColorSchemeViewRecoloursTheTarget()
        {
            var content = Object.Instantiate(Resources.Load<DevContent>("DevContent"));
            var background = new GameObject("Background").AddComponent<Image>();
            var listener = background.gameObject.AddComponent<ColorSchemeListener>();
            listener.colorSchemeId = "main";
            listener.schemeTargetId = "background";
            var tiles = new GameObject("Tiles").AddComponent<MeshRenderer>();
            var tilesListener = tiles.gameObject.AddComponent<ColorSchemeListener>();
            tilesListener.colorSchemeId = "main";
            tilesListener.schemeTargetId = "tiles";
            // AddWidget returns a holder whose widgetInstance is the view. Engine.Frame runs one
            // frame before any control is picked.
            var view = content.AddWidget(new ColorSchemeModel()).widgetInstance;
            Engine.Frame();

            // In "main", preset index 1 paints the background black and index 0 paints it white.
            Pick(view, "presetsList/dropdown", "1");
            Assert.Equal(Color.black, background.color);
            Pick(view, "presetsList/dropdown", "0");
            Assert.Equal(Color.white, background.color);

            Pick(view, "colorWidget/colorPicker", "#FF0000");
            Assert.Equal(Color.red, background.color);

            // Selects target 1 (tiles) and property 2, which the assertions below show to be
            // _ColorInner. The green therefore lands only there, and the sprite and _Color entries
            // keep white and blue.
            Pick(view, "targetsList/dropdown", "1");
            Pick(view, "propertiesList/dropdown", "2");
            Pick(view, "colorWidget/colorPicker", "#00FF00");
            Assert.Contains("_ColorInner=RGBA(0.000, 1.000, 0.000, 1.000)", tiles.Describe());
            Assert.Contains("sprite=RGBA(1.000, 1.000, 1.000, 1.000) _Color=RGBA(0.000, 0.000, 1.000, 1.000)", tiles.Describe());
            Pick(view, "targetsList/dropdown", "0");
            Pick(view, "colorWidget/colorPicker", "#0000FF");
            Assert.Equal(Color.blue, background.color);

            // Revert puts both targets back to the preset's stored values, undoing the red, green
            // and blue picks.
            view.transform.Find("revertButton").GetComponent<Button>().onClick.Invoke();
            Assert.Equal(Color.white, background.color);
            Assert.Contains("_ColorInner=RGBA(1.000, 1.000, 1.000, 1.000)", tiles.Describe());
        }

        [Fact]
        public void PresetAddAndRemoveKeepAValidActivePreset()
        {
            // Trace: three presets 0, 1, 2 with 2 active. Removing 0 shifts the active index to 1,
            // so the same preset stays active. Removing 1, the active one, falls back to 0.
            var scheme = NewScheme();
            scheme.AddPreset();
            scheme.AddPreset();
            scheme.SetActivePreset(2);
            scheme.RemovePreset(0);
            Assert.Equal(1, scheme.activePreset);
            scheme.RemovePreset(1);
            Assert.Equal(0, scheme.activePreset);

            // With one preset left, removal is refused with a logged message and the list keeps
            // that preset.
            var log = CaptureLog();
            scheme.RemovePreset(0);
            Assert.Single(scheme.presets);
            Assert.Contains("Cannot remove preset", log.ToString());
        }

        [Fact]
        public void ColourForAnUnknownTargetIsRefused()
        {
            var scheme = NewScheme();
            var log = CaptureLog();
            // Keys take the form "target._Property". Because "c" is not a target, nothing is
            // stored and GetColor gives Color.clear.
            scheme.SetColor(scheme.presets[0], "c._Color", Color.red);
            Assert.Contains("No target with id 'c'", log.ToString());
            Assert.False(scheme.presets[0].colors.ContainsKey("c._Color"));
            Assert.Equal(Color.clear, scheme.GetColor("c._Color"));
        }

        [Fact]
        public void RemovingATargetDropsItsColours()
        {
            var scheme = NewScheme();
            // Overload that takes a target and a property index. Once "b" is removed, only
            // "a._Color" remains among the keys.
            scheme.SetColor(scheme.presets[0], scheme.GetTarget("b"), 2, Color.red);
            scheme.RemoveTarget(scheme.GetTarget("b"));
            Assert.Equal(new[] { "a._Color" }, scheme.presets[0].colors.Keys);
        }

        [Fact]
        public void PresetColoursSurviveJsonAndUnitySerialization()
        {
            // Round-trips "main" through SaveData and LoadData. Red is saved, green is set
            // afterwards, and loading brings back red with still only one scheme.
            var content = Object.Instantiate(Resources.Load<DevContent>("DevContent"));
            content.AddWidget(new ColorSchemeModel());
            var main = ColorSchemeManager.GetScheme("main");
            main.SetColor(main.presets[1], "tiles._ColorOuter", Color.red);
            content.SaveData();
            main.SetColor(main.presets[1], "tiles._ColorOuter", Color.green);
            content.LoadData();
            Assert.Single(ColorSchemeManager.Instance.colorSchemes);
            Assert.Equal(Color.red, ColorSchemeManager.GetScheme("main").presets[1].GetColor("tiles._ColorOuter"));

            var scheme = NewScheme();
            scheme.SetColor(scheme.presets[0], "b._ColorOuter", Color.blue);
            var preset = scheme.presets[0];
            // Mimics Unity serialization: the dictionary is dropped between the two callbacks, and
            // OnAfterDeserialize must rebuild it from the serialized form.
            preset.OnBeforeSerialize();
            preset.colors = null;
            preset.OnAfterDeserialize();
            Assert.Equal(Color.blue, preset.GetColor("b._ColorOuter"));
            Assert.Equal(Color.white, preset.GetColor("a._Color"));

            // Setting _ColorOuter earlier left the _Color entry of preset 1 at yellow.
            Assert.Equal(new Color(1, 1, 0, 1), ColorSchemeManager.GetScheme("main").presets[1].GetColor("tiles._Color"));
        }

        [Fact]
        public void ListenerRecoloursOnPresetChange()
        {
            var scheme = ColorSchemeManager.GetScheme("main");
            var image = new GameObject("Background").AddComponent<Image>();
            var listener = image.gameObject.AddComponent<ColorSchemeListener>();
            listener.colorSchemeId = "main";
            listener.schemeTargetId = "background";
            // A frame is needed only for the first application. After that the listener recolours
            // as soon as SetActivePreset is called.
            scheme.SetActivePreset(0);
            Engine.Frame();
            Assert.Equal(scheme.presets[0].GetColor("background._Color"), image.color);

            scheme.SetActivePreset(1);
            Assert.Equal(scheme.presets[1].GetColor("background._Color"), image.color);

            // Destroys the image and sets preset 0 again, so other tests that use "main" see
            // preset 0 active.
            Object.Destroy(image.gameObject);
            scheme.SetActivePreset(0);
        }
    }
}
