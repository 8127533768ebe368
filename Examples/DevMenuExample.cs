/*
 * Builds five child objects, each holding one kind of component and a ColorSchemeTargetMarker with
 * ids 1 to 5, then adds camera presets to the main camera, and only after that opens the developer
 * menu. The content class adds every menu row in its constructor, and each row's callback only
 * logs the value it receives with a label prefix.
 */
using ColorSchemeEditor;
using DevMenu;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Examples
{
    /// <summary>
    /// Opens the V1 developer menu with one row of each kind; every callback logs what it got. The
    /// colour schemes of the ColorSchemeStorage asset find their targets here by marker id.
    /// </summary>
    public class DevMenuExample : MonoBehaviour
    {
        private void Start()
        {
            AddTarget<Image>("SchemeImage", 1);
            AddTarget<LineRenderer>("SchemeLine", 2);
            AddTarget<TextMesh>("SchemeTextMesh", 3);
            AddTarget<TextMeshPro>("SchemeTextMeshPro", 4);
            AddTarget<MeshRenderer>("SchemeRenderer", 5);
            Camera.main.gameObject.AddComponent<StaticCameraPresets>();
            DevMenuManager.Initialize(new ExampleContent());
        }

        /// <summary>
        /// Creates a child object called name under this object and adds a component of type T to
        /// it. A marker on the same object points at that component and carries the id, so each
        /// marker holds exactly one target.
        /// </summary>
        private void AddTarget<T>(string name, int id) where T : Component
        {
            var target = new GameObject(name);
            // Passing false keeps the child's local position, rotation and scale as they are,
            // instead of changing them to keep its world placement.
            target.transform.SetParent(transform, false);
            ColorSchemeTargetMarker marker = target.AddComponent<ColorSchemeTargetMarker>();
            marker.Target = target.AddComponent<T>();
            marker.Id = id;
        }

        /// <summary>
        /// Rows are added in the same order as the calls in the constructor, and the whole menu is
        /// ready once the object is constructed.
        /// </summary>
        private class ExampleContent : BaseDevContent
        {
            public ExampleContent()
            {
                AddButtonWidget("Reset", "Reset", () => Debug.Log("Reset: clicked"));
                AddColorWidget("Tint", Color.white, color => Debug.Log("Tint: " + color));
                AddDropdownWidget("Quality", new[] { "Low", "Medium", "High" }, index => Debug.Log("Quality: " + index), 1, "quality");
                AddRadiobuttonsWidget("Difficulty", new[] { "Easy", "Normal", "Hard" }, index => Debug.Log("Difficulty: " + index));
                AddInputWidget("Name", "Player", text => Debug.Log("Name: " + text));
                AddInputIntWidget("Coins", 10, coins => Debug.Log("Coins: " + coins));
                AddInputFloatWidget("Speed", 1.5f, speed => Debug.Log("Speed: " + speed));
                // Unlike the other callbacks, the switch callback gets both the chosen index and
                // its option text.
                AddSwitchWidget("Level", new[] { "One", "Two", "Three" }, 0, (index, level) => Debug.Log($"Level: {index} {level}"));
                AddTumblerWidget("Sound", true, isOn => Debug.Log("Sound: " + isOn));
                // The start value of 0.5 lies inside the 0 to 1 range given by the next two
                // arguments.
                AddSlider("Volume", 0.5f, 0f, 1f, volume => Debug.Log("Volume: " + volume));
                AddSeparator("Tools");
                // This row and the scheme row depend on what Start set up: the StaticCameraPresets
                // on the main camera and the marked targets.
                AddStaticCameraPresetsWidget();
                AddColorSchemeWidget((color, index) => Debug.Log($"Scheme colour {index}: {color}"));
            }
        }
    }
}
