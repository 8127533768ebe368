/*
 * Binds one InputField to a text, integer or float input model, and shows numbers through
 * ToString. Each branch sets the label, placeholder and text without raising the field's change
 * event. It then subscribes to the model so that model-side changes rewrite the text, and forwards
 * every edit to the model as the raw string.
 */
namespace QuareTix.V2
{
    using UnityEngine;
    using UnityEngine.UI;

    public class InputView : WidgetView
    {
        [SerializeField]
        public InputField inputField;
        [SerializeField]
        public Text placeholder;

        /// <summary>
        /// The character limit and content type depend on the model type. A model of any other type
        /// leaves the field unconfigured and unbound.
        /// </summary>
        public override void Init(WidgetModel model)
        {
            if (model is InputModel inputModel)
            {
                this.Show(inputModel.Label, inputModel.Placeholder, inputModel.Value);
                // Assigning text raises the field's onValueChanged, so a change pushed from the
                // model also comes back into the model's OnValueChanged with the same string.
                inputModel.onWidgetValueChanged += () => this.inputField.text = inputModel.Value;
                // Free text is limited to 32 characters.
                this.inputField.characterLimit = 32;
                this.inputField.contentType = InputField.ContentType.Standard;
                this.inputField.onValueChanged.AddListener((val) => inputModel.OnValueChanged(val));
            }
            else if (model is IntInputModel intInputModel)
            {
                this.Show(intInputModel.Label, intInputModel.Placeholder, intInputModel.Value.ToString());
                intInputModel.onWidgetValueChanged += () => this.inputField.text = intInputModel.Value.ToString();
                // Integers are limited to 6 characters, including any sign.
                this.inputField.characterLimit = 6;
                this.inputField.contentType = InputField.ContentType.IntegerNumber;
                this.inputField.onValueChanged.AddListener((val) => intInputModel.OnValueChanged(val));
            }
            else if (model is FloatInputModel floatInputModel)
            {
                this.Show(floatInputModel.Label, floatInputModel.Placeholder, floatInputModel.Value.ToString());
                floatInputModel.onWidgetValueChanged += () => this.inputField.text = floatInputModel.Value.ToString();
                // Decimal input is capped at 10 characters, and the sign and decimal point count
                // toward that limit.
                this.inputField.characterLimit = 10;
                this.inputField.contentType = InputField.ContentType.DecimalNumber;
                // As in the other branches, listeners pile up if Init runs again on the same
                // field.
                this.inputField.onValueChanged.AddListener((val) => floatInputModel.OnValueChanged(val));
            }
        }

        private void Show(string labelText, string placeholderText, string text)
        {
            this.label.text = labelText;
            this.placeholder.text = placeholderText;
            // Without notify, the initial text does not reach any onValueChanged listener.
            this.inputField.SetTextWithoutNotify(text);
        }
    }
}
