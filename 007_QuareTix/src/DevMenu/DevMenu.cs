using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DevMenu
{
    public class DevMenu : MonoBehaviour
    {
        [Header("Children elements")]
        [SerializeField] private Button buttonClose;

        [SerializeField] private Transform widgetsParent;
        [SerializeField] private Image menuOpacityImage;

        [Header("Widgets prefabs")]
        [SerializeField] private UIButtonWidget buttonWidgetPrefab;

        [SerializeField] private UISwitchWidget switchWidgetPrefab;
        [SerializeField] private UIColorWidget colorWidgetPrefab;
        [SerializeField] private UIInputWidget inputWidgetPrefab;
        [SerializeField] private UITumblerWidget tumblerWidgetPrefab;
        [SerializeField] private UISeparatorWidget separatorWidgetPrefab;
        [SerializeField] private UISliderWidget sliderWidgetPrefab;
        [SerializeField] private UICameraUtilsWidget cameraUtilsWidgetPrefab;
        [SerializeField] private UIColorSchemesWidget colorSchemesWidgetPrefab;
        [SerializeField] private UIDropdownWidget dropdownWidgetPrefab;
        [SerializeField] private UIRadioButtonsWidget radiobuttonsWidgetPrefab;

        public event UnityAction OnClose;

        private void Awake()
        {
        }

        /// <summary>
        /// Takes a percentage: 0 is fully transparent and 100 is opaque.
        /// </summary>
        public float Opacity
        {
            set
            {
                // Color is a struct, so the copy must be written back, or the change is lost.
                Color color = menuOpacityImage.color;
                // Only alpha changes and RGB is kept. For example, 50 gives an alpha of 0.5, and
                // values above 100 give an alpha above 1.
                color.a = value / 100f;
                menuOpacityImage.color = color;
            }
        }

        public void AddButton(ButtonWidget widget)
        {
        }

        public void AddColor(ColorWidget widget)
        {
        }

        public void AddInputField(InputWidget widget)
        {
        }

        public void AddSwitcher(SwitchWidget widget)
        {
        }

        public void AddTumbler(TumblerWidget widget)
        {
        }

        public void AddSeparator(SeparatorWidget widget)
        {
        }

        public void AddSlider(SliderWidget widget)
        {
        }

        public void AddCameraPreset(StaticCameraPresetWidget widget)
        {
        }

        public void AddColorScheme(ColorSchemeWidget widget)
        {
        }

        public void AddDropdown(DropdownWidget widget)
        {
        }

        public void AddRadioButtons(RadioButtonsWidget widget)
        {
        }

        /// <summary>
        /// With no subscribers this does nothing.
        /// </summary>
        private void OnCloseButtonClick() => OnClose?.Invoke();
    }
}
