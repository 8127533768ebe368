/*
 * Turns a content's widget list into a live menu and lets callers hide it. Initialize must run
 * first, because Prefab.Instance stays null until the canvas has been cloned. It dispatches each
 * widget to the DevMenu method for its type.
 */
namespace DevMenu
{
    public static class DevMenuManager
    {
        /// <summary>
        /// Opens the canvas from its prefab and builds one row per widget of the content, in order.
        /// </summary>
        public static void Initialize(BaseDevContent baseDevContent)
        {
            // Each call clones another canvas, and Prefab.Instance then refers to the newest one.
            DevCanvas.Prefab.Instantiate();
            DevMenu devMenu = DevCanvas.Prefab.Instance.DevMenu;
            foreach (Widget widget in baseDevContent.Widgets)
            {
                // Cases are tested in order and the first match wins; a widget type not listed
                // here gets no row and raises no error.
                switch (widget)
                {
                    case ButtonWidget button: devMenu.AddButton(button); break;
                    case ColorWidget color: devMenu.AddColor(color); break;
                    case InputWidget input: devMenu.AddInputField(input); break;
                    case SwitchWidget switcher: devMenu.AddSwitcher(switcher); break;
                    case TumblerWidget tumbler: devMenu.AddTumbler(tumbler); break;
                    case SeparatorWidget separator: devMenu.AddSeparator(separator); break;
                    case SliderWidget slider: devMenu.AddSlider(slider); break;
                    case StaticCameraPresetWidget cameraPreset: devMenu.AddCameraPreset(cameraPreset); break;
                    case ColorSchemeWidget colorScheme: devMenu.AddColorScheme(colorScheme); break;
                    case DropdownWidget dropdown: devMenu.AddDropdown(dropdown); break;
                    case RadioButtonsWidget radioButtons: devMenu.AddRadioButtons(radioButtons); break;
                }
            }
        }

        public static void HideDevMenu()
        {
            // Throws a NullReferenceException if Initialize has not run or the canvas has been
            // destroyed, since Instance is then null.
            DevCanvas.Prefab.Instance.ChangeDevMenuVisibility(false);
        }
    }
}
