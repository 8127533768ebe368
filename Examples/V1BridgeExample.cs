/*
 * Instantiates the DevContent prefab from Resources and then fills it through a V1Bridge subclass.
 * Build first adds the global widgets and then puts one widget of each helper kind on a Gear tab.
 * It also adds three widgets built from models and puts the colour-scheme widget on a separate
 * Palette tab. Start then creates a Background object whose image is coloured by a listener bound
 * to scheme "main" and target "background".
 */
using QuareTix.ColorSchemeEditor;
using QuareTix.V2;
using UnityEngine;
using UnityEngine.UI;

namespace Examples
{
    /// <summary>
    /// Opens the V2 dev menu and fills a tab through V1Bridge with one widget of each kind; every
    /// callback logs what it got; a colour-scheme tab recolours the "Background" image.
    /// </summary>
    public class V1BridgeExample : MonoBehaviour
    {
        private void Start()
        {
            // The prefab is instantiated before Build runs, because Build's first calls go through
            // devContent.
            Instantiate(Resources.Load<DevContent>("DevContent"));
            new Content().Build();
            // AddComponent<Image> returns the image, and its gameObject is the same Background
            // object, so the listener is added next to the image.
            var background = new GameObject("Background").AddComponent<Image>().gameObject.AddComponent<ColorSchemeListener>();
            background.colorSchemeId = "main";
            background.schemeTargetId = "background";
        }

        private class Content : V1Bridge
        {
            public void Build()
            {
                devContent.AddTransparencySlider();
                devContent.AddSaveLoadButtons();
                devContent.AddBuildInfoWidget();

                // AddTab returns an int, and every following call passes it as its last argument
                // to place the widget on this tab. The icon is given as the enum member's name
                // through nameof.
                int tab = devContent.tabs.AddTab(nameof(TabIcon.Gear));
                AddButtonWidget("Button", "Press", () => Debug.Log("button: clicked"), tab);
                AddColorWidget("Color", Color.red, c => Debug.Log("color: " + c), tab);
                AddDropdownWidget("Dropdown", new[] { "A", "B", "C" }, i => Debug.Log("dropdown: " + i), 0, tab);
                AddRadiobuttonsWidget("Radio", new[] { "X", "Y" }, i => Debug.Log("radio: " + i), 0, tab);
                AddInputWidget("Text", s => Debug.Log("text: " + s), tab);
                AddInputIntWidget("Int", i => Debug.Log("int: " + i), tab);
                AddInputFloatWidget("Float", f => Debug.Log("float: " + f), tab);
                AddSwitchWidget("Switch", new[] { "Low", "Mid", "High" }, 0, (int i, string s) => Debug.Log($"switch: {i} {s}"), tab);
                AddTumblerWidget("Tumbler", false, b => Debug.Log("tumbler: " + b), tab);
                AddSeparator("Separator", tab);
                AddSlider("Slider", 5f, 0f, 10f, v => Debug.Log("slider: " + v), tab);
                // The widget is built as a model so that ConfirmationCondition can be set in an
                // object initializer before AddWidget adds it to the tab.
                devContent.AddWidget(new ButtonModel(() => Debug.Log("confirmed: done"), "Confirm", "Do it")
                    { ConfirmationCondition = true }, tab);
                // The Hold button is set up the same way, with ClickMode.Repeat set in the
                // initializer.
                devContent.AddWidget(new ButtonModel(() => Debug.Log("repeat: tick"), "Repeat", "Hold")
                    { ClickMode = ClickMode.Repeat }, tab);
                // The inner AddTab call runs first, so the scheme widget goes on a new Palette tab
                // and not on tab.
                AddColorSchemeWidget(devContent.tabs.AddTab(nameof(TabIcon.Palette)));
                // This model is built from initializers alone, and onChange logs the chosen index
                // before the model is added to the Gear tab.
                devContent.AddWidget(new RadioModel { Label = "Choice", Options = new[] { "P", "Q" }, onChange = i => Debug.Log("choice: " + i) }, tab);
            }
        }
    }
}
