/*
 * Builds the menu panel from widget descriptions. Each Add method clones the matching row prefab
 * through AddRow, which parents it under widgetsParent, names it, links it to the widget and
 * applies the outline color; the method then passes the widget's values to that row's Init. Rows
 * appear in call order, since each clone becomes the last child. The close button's click is
 * relayed as OnClose, and Opacity sets the alpha of a backing image.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DevMenu
{
    public class DevMenu : MonoBehaviour
    {
        [Header("Children elements")]
        [SerializeField] private Button buttonClose;

        /// <summary>
        /// Parent transform of every row; its children are the rows in the order they were added.
        /// </summary>
        [SerializeField] private Transform widgetsParent;
        /// <summary>
        /// Only the alpha of this image is changed by Opacity; its RGB is left as set in the
        /// prefab.
        /// </summary>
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

        /// <summary>
        /// DevCanvas subscribes in its Awake and hides the menu when this fires.
        /// </summary>
        public event UnityAction OnClose;

        private void Awake()
        {
            buttonClose.onClick.AddListener(OnCloseButtonClick);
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
            // Init receives the values the widget holds at this moment; later changes to the
            // widget's fields are not passed on by this class.
            AddRow(buttonWidgetPrefab, widget).Init(widget.Label, widget.Text, widget.OnClick);
        }

        public void AddColor(ColorWidget widget)
        {
            AddRow(colorWidgetPrefab, widget).Init(widget.Label, widget.CurrentColor, widget.OnChange);
        }

        public void AddInputField(InputWidget widget)
        {
            AddRow(inputWidgetPrefab, widget).Init(widget.Label, widget.defaultValue, widget.SetValue);
        }

        public void AddSwitcher(SwitchWidget widget)
        {
            // All three switch callbacks are passed; rows built through BaseDevContent get no-op
            // lambdas for the two not supplied, so none is null.
            AddRow(switchWidgetPrefab, widget).Init(widget.Label, widget.Items, widget.CurrentIndex,
                widget.OnValueChange, widget.OnIndexChange, widget.OnChange);
        }

        public void AddTumbler(TumblerWidget widget)
        {
            AddRow(tumblerWidgetPrefab, widget).Init(widget.Label, widget.IsOn, widget.OnChange);
        }

        public void AddSeparator(SeparatorWidget widget)
        {
            AddRow(separatorWidgetPrefab, widget).Init(widget.Label);
        }

        public void AddSlider(SliderWidget widget)
        {
            AddRow(sliderWidgetPrefab, widget).Init(widget.Label, widget.Value, widget.MinValue, widget.MaxValue,
                widget.OnChange);
        }

        public void AddCameraPreset(StaticCameraPresetWidget widget)
        {
            // The camera preset row takes no data from its widget; AddRow only links it and sets
            // its outline color.
            AddRow(cameraUtilsWidgetPrefab, widget).Init();
        }

        public void AddColorScheme(ColorSchemeWidget widget)
        {
            // The callback is passed unchanged and may be null when AddColorSchemeWidget was
            // called without one.
            AddRow(colorSchemesWidgetPrefab, widget).Init(widget.OnChange);
        }

        public void AddDropdown(DropdownWidget widget)
        {
            AddRow(dropdownWidgetPrefab, widget).Init(widget.Label, widget.Options, widget.OnChange, widget.SelectedIndex);
        }

        public void AddRadioButtons(RadioButtonsWidget widget)
        {
            AddRow(radiobuttonsWidgetPrefab, widget).Init(widget.Label, widget.Options, widget.OnChange,
                widget.SelectedIndex);
        }

        /// <summary>
        /// Builds the row under widgetsParent, named after the widget's label when it has one, and
        /// links it to the widget.
        /// </summary>
        private T AddRow<T>(T prefab, Widget widget) where T : MonoBehaviour
        {
            // The clone is created as the last child of widgetsParent, below rows added earlier.
            T row = Instantiate(prefab, widgetsParent);
            if (!string.IsNullOrEmpty(widget.Label))
            {
                // An unlabeled row keeps Unity's default name, the prefab name followed by
                // "(Clone)".
                row.gameObject.name = widget.Label;
            }
            // BaseDevContent.GetWidget reads this object to find components, so GetWidget only
            // works for widgets whose row has been built here.
            widget.InstantiatedWidget = row.gameObject;
            // Sets the outline color at creation; later color changes reach the row through
            // BaseDevContent's outline handler.
            widget.UpdateOutlineColor();
            return row;
        }

        /// <summary>
        /// With no subscribers this does nothing.
        /// </summary>
        private void OnCloseButtonClick() => OnClose?.Invoke();
    }
}
