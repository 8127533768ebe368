/*
 * Drives the first dev menu through its UI and checks what reaches user code. TestContent
 * registers one row of each widget kind, and each row logs into its Log list. Each test hands it
 * to DevMenuManager.Initialize, then clicks with Pointer or sets control values directly and
 * compares the log or scene state. Later tests cover the camera presets row, the colour schemes
 * row and the per-component colour adapters on their own.
 */
using System.Collections.Generic;
using System.Linq;
using BindingFlags = System.Reflection.BindingFlags;
using ColorSchemeEditor;
using DevMenu;
using Tests.Common;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests.DevMenu
{
    public class DevMenuTests : SceneTest
    {
        private class TestContent : BaseDevContent
        {
            public readonly List<string> Log = new List<string>();

            public TestContent()
            {
                AddButtonWidget("Reset", "Reset", () => Log.Add("Reset"));
                AddColorWidget("Tint", Color.white, color => Log.Add("Tint " + color));
                // The last argument, "quality", is the id that GetWidget looks up later; the row
                // itself is labelled "Quality".
                AddDropdownWidget("Quality", new[] { "Low", "High", "Ultra" }, index => Log.Add("Quality " + index), 0, "quality");
                AddRadiobuttonsWidget("Difficulty", new[] { "Easy", "Hard" }, index => Log.Add("Difficulty " + index));
                AddInputWidget("Name", text => Log.Add("Name " + text));
                AddInputIntWidget("Coins", coins => Log.Add("Coins " + coins));
                AddInputFloatWidget("Speed", speed => Log.Add("Speed " + speed));
                AddSwitchWidget("Level", new[] { "One", "Two" }, 0, (int index) => Log.Add("Level " + index));
                AddTumblerWidget("Sound", true, isOn => Log.Add("Sound " + isOn));
                AddSlider("Volume", 0f, 0f, 1f, volume => Log.Add("Volume " + volume));
                AddSeparator("Tools");
                AddStaticCameraPresetsWidget();
                AddColorSchemeWidget((color, index) => Log.Add($"Scheme {index} {color}"));
            }
        }

        /// <summary>
        /// Only active objects are matched and the first match wins. First throws
        /// InvalidOperationException when nothing matches, so rows inside a hidden menu cannot be
        /// found.
        /// </summary>
        private static GameObject Find(string pathEnd) =>
            Engine.SceneObjects().First(go => go.activeInHierarchy && Engine.PathOf(go).EndsWith(pathEnd));

        private static T Get<T>(string pathEnd) => Find(pathEnd).GetComponent<T>();

        [Fact]
        public void MenuOpensFromPrefabDraggableButtonTogglesItAndSettingsReachIt()
        {
            DevMenuManager.Initialize(new TestContent());
            GameObject menu = DevCanvas.Prefab.Instance.DevMenu.gameObject;
            GameObject button = Find("buttonDevMenu/button");

            // Initialize leaves the menu shown, so the first click hides it and the second shows
            // it again.
            Pointer.Click(button);
            Assert.False(menu.activeSelf);
            Pointer.Click(button);
            Assert.True(menu.activeSelf);
            var draggable = Get<DraggableButton>("buttonDevMenu");
            // A click that falls between OnDrag and OnEndDrag must not toggle the menu; the drag
            // event is built with a null event system.
            draggable.OnDrag(new PointerEventData(null) { delta = new Vector2(5f, 0f) });
            Pointer.Click(button);
            draggable.OnEndDrag(null);
            Assert.True(menu.activeSelf);
            Pointer.Click(Find("devMenu/buttonClose"));
            Assert.False(menu.activeSelf);
            Pointer.Click(button);
            DevMenuManager.HideDevMenu();
            Assert.False(menu.activeSelf);

            Pointer.Click(button);
            // The opacity slider counts in percent: 40 becomes alpha 0.4 on the overlay image,
            // compared to three decimals.
            Get<Slider>("Opacity/slider").value = 40f;
            Assert.Equal(0.4f, Get<Image>("devMenu/menuOpacityImage").color.a, 3);
            Pointer.Click(Find("DebugButton/button"));
            Assert.Equal(Color.clear, Get<Image>("buttonDevMenu/image").color);
            // The Outline is added after the menu was built, so the check is that
            // UpdateOutlineColor reaches outlines present at the time it is called.
            Outline outline = Find("Tools").AddComponent<Outline>();
            DevMenuSettings.Instance.UpdateOutlineColor();
            Assert.Equal(DevMenuSettings.Instance.outlineColor, outline.effectColor);
        }

        [Fact]
        public void EveryRowPassesTheUserInputToItsCallback()
        {
            var content = new TestContent();
            DevMenuManager.Initialize(content);

            Pointer.Click(Find("Reset/button"));
            Get<ColorPicker>("Tint/colorPicker").Set("#00FF00");
            Get<Dropdown>("Quality/dropdown").value = 2;
            Get<Toggle>("Difficulty/togglesGroup/Hard").isOn = true;
            Get<InputField>("Name/inputField").Set("Ann");
            Get<InputField>("Coins/inputField").Set("42");
            Get<InputField>("Speed/inputField").Set("2.5");
            // Level starts at index 0, so one right click reports 1; Sound starts on, so one click
            // reports False.
            Pointer.Click(Find("Level/rightButton"));
            Pointer.Click(Find("Sound/button"));
            Get<Slider>("Volume/slider").value = 0.5f;

            // Difficulty 0 leads the list because building the radio buttons row already reports
            // its starting index. Every other row logs only after input, in the order the steps
            // above ran.
            Assert.Equal(new[]
            {
                "Difficulty 0", "Reset", "Tint " + Color.green, "Quality 2", "Difficulty 1", "Name Ann", "Coins 42",
                "Speed 2.5", "Level 1", "Sound False", "Volume 0.5"
            }, content.Log);
            Assert.Equal("Tools", Get<Text>("Tools/label").text);
        }

        [Fact]
        public void GetWidgetFindsARowByNameAndThrowsForAnUnknownName()
        {
            var content = new TestContent();
            DevMenuManager.Initialize(content);

            // GetWidget finds the row by the id given when it was added, not by its label, and
            // returns the same component that sits on the row's object.
            Assert.Same(Get<UIDropdownWidget>("Quality"), content.GetWidget<UIDropdownWidget>("quality"));
            Assert.Throws<NotFoundException>(() => content.GetWidget<UIDropdownWidget>("missing"));
        }

        [Fact]
        public void CameraRowListsCamerasAndPresetsAppliesAPresetAndItsSlidersMoveTheCamera()
        {
            Camera camera = new GameObject("Cam").AddComponent<Camera>();
            DevMenuManager.Initialize(new TestContent());

            Assert.Equal(new[] { "Cam" }, Get<Dropdown>("cameraDropdown").options.Select(o => o.text));
            Assert.Equal(new[] { "Top", "Side" }, Get<Dropdown>("presetsDropdown").options.Take(2).Select(o => o.text));
            // Choosing Side (index 1) and applying it moves the camera to (15, 2, 0) with a 40
            // degree field of view.
            Get<Dropdown>("presetsDropdown").value = 1;
            Pointer.Click(Find("applyPresetButton"));
            Assert.Equal(new Vector3(15f, 2f, 0f), camera.transform.position);
            Assert.Equal(40f, camera.fieldOfView);
            // Enumerating the cameras resets the presets dropdown to 0, so the second apply uses
            // Top, which makes the camera orthographic and labels the size as 16.
            Pointer.Click(Find("enumerateCamerasButton"));
            Pointer.Click(Find("applyPresetButton"));
            Assert.Equal(0, Get<Dropdown>("presetsDropdown").value);
            Assert.True(camera.orthographic);
            Assert.Equal("Size: 16", Get<Text>("cameraSizeLabel").text);

            // Worked example: a size slider value of 12 gives an orthographic size of 6, half the
            // slider value; the distance slider then places the camera at (0, 25, 0), with only z
            // rounded to absorb floating point error.
            Get<Slider>("cameraSizeSlider").value = 12f;
            Get<Slider>("cameraDistanceSlider").value = 5f;
            Assert.Equal(6f, camera.orthographicSize);
            Vector3 position = camera.transform.position;
            Assert.Equal((0f, 25f, 0f), (position.x, position.y, System.MathF.Round(position.z, 4)));
        }

        /// <summary>
        /// An alias of only whitespace is stored as Preset, and an alias that already exists, such
        /// as Top, gets the suffix 1.
        /// </summary>
        [Theory]
        [InlineData(" ", "Preset")]
        [InlineData("Top", "Top 1")]
        public void SaveStoresTheCameraAsAPresetUnderAUniqueNonEmptyAlias(string alias, string expected)
        {
            var presets = new GameObject("Cam").AddComponent<StaticCameraPresets>();
            // The test never adds a Camera and relies on StaticCameraPresets bringing one; the 30
            // degree field of view is expected back as the preset's cameraSize.
            presets.GetComponent<Camera>().fieldOfView = 30f;
            // aliasEditor is private, so reflection fills it in place of typing into the editor
            // field, and SendMessage below then calls Save by name.
            typeof(StaticCameraPresets).GetField("aliasEditor", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(presets, alias);
            DevMenuManager.Initialize(new TestContent());

            presets.SendMessage("Save");

            List<CameraPreset> stored = StaticCameraPresetsStorage.Instance.CameraPresets;
            Assert.Equal(30f, stored.Single(p => p.alias == expected).cameraSize);
            Assert.Contains(expected, Get<Dropdown>("presetsDropdown").options.Select(o => o.text));
            // Removes the new preset from the shared storage list so it does not carry into other
            // tests.
            stored.RemoveAll(p => p.alias == expected);
        }

        [Fact]
        public void ColorSchemesRowAppliesAPresetAndAColourToTheMarkedTargetAndRevertRestoresIt()
        {
            // The marker with Id 1 ties the Image on this object to the colour scheme widget.
            var target = new GameObject("Target");
            var marker = target.AddComponent<ColorSchemeTargetMarker>();
            marker.Target = target.AddComponent<Image>();
            marker.Id = 1;
            var content = new TestContent();
            DevMenuManager.Initialize(content);

            Assert.Equal(new[] { "Image", "Line", "TextMesh", "TextMeshPro", "Renderer" },
                Get<Dropdown>("schemesList").options.Select(o => o.text));
            // The (Clone) prefix keeps the path suffix on the scheme widget's own presets list;
            // preset 1 paints the Image blue, and the picker's callback then receives the colour
            // with index 0.
            Get<Dropdown>("colorSchemesWidgetPrefab(Clone)/presetsList").value = 1;
            Assert.Equal(Color.blue, target.GetComponent<Image>().color);
            Get<ColorPicker>("colorWidget/colorPicker").Set("#FF0000");
            Assert.Equal(Color.red, target.GetComponent<Image>().color);
            Assert.Equal("Scheme 0 " + Color.red, content.Log.Last());
            // Revert brings back white, the Image colour before any preset was applied.
            Pointer.Click(Find("revertButton"));
            Assert.Equal(Color.white, target.GetComponent<Image>().color);

            // This target is created after Initialize. Switching to the Line scheme and property 1
            // must still reach it, keeping the start colour from preset 1 and putting the picked
            // magenta on the end.
            var line = new GameObject("Line").AddComponent<ColorSchemeTargetMarker>();
            line.Target = line.gameObject.AddComponent<LineRenderer>();
            line.Id = 2;
            Get<Dropdown>("schemesList").value = 1;
            Get<Dropdown>("colorSchemesWidgetPrefab(Clone)/presetsList").value = 1;
            Get<Dropdown>("propertiesList").value = 1;
            Get<ColorPicker>("colorWidget/colorPicker").Set("#FF00FF");
            Assert.Equal((Color.green, new Color(1f, 0f, 1f, 1f)), (line.GetComponent<LineRenderer>().startColor, line.GetComponent<LineRenderer>().endColor));
        }

        [Fact]
        public void LineRendererUsesOneColourForBothEnds()
        {
            LineRenderer line = new GameObject("Line").AddComponent<LineRenderer>();
            new LineRendererColorAccess().SetColor(line, new[] { Color.green });
            Assert.Equal(new[] { Color.green, Color.green }, new LineRendererColorAccess().GetColor(line));
        }

        [Fact]
        public void TextMeshProFillsTheFourCornersRepeatingTheLastColour()
        {
            TextMeshPro text = new GameObject("Text").AddComponent<TextMeshPro>();
            // The first colour becomes the main text colour and the top-left gradient corner; the
            // last colour given fills every remaining corner.
            new TextMeshProColorAccess().SetColor(text, new[] { Color.red, Color.blue });
            Assert.Equal(Color.red, text.color);
            Assert.Equal(new VertexGradient(Color.red, Color.blue, Color.blue, Color.blue), text.colorGradient);
        }

        [Fact]
        public void MaterialAdapterWritesOnePropertyPerColourUpToItsPropertyCount()
        {
            // The adapter asset has two colour properties, so of the three colours passed only red
            // and blue are written, to _Color and _EmissionColor in that order.
            var adapter = (MaterialSchemeAdapter)Resources.Load<SchemeAdapter>("MaterialSchemeAdapter1");
            MeshRenderer renderer = new GameObject("Mesh").AddComponent<MeshRenderer>();
            adapter.SetColor(renderer, new[] { Color.red, Color.blue, Color.green });
            Assert.Equal(2, adapter.ColorsCount);
            Assert.Equal(new[] { Color.red, Color.blue }, adapter.GetColor(renderer));
            Assert.Equal("_Color=" + Color.red + " _EmissionColor=" + Color.blue, renderer.Describe());
        }
    }
}
