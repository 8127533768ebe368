/*
 * Shows a main button and a secondary button with labels and click callbacks from a
 * DoubleButtonModel; one IsEnabled flag governs both.
 */
namespace QuareTix.V2
{
    using UnityEngine;
    using UnityEngine.UI;

    public class DoubleButtonView : WidgetView
    {
        [SerializeField]
        public Text buttonText;
        [SerializeField]
        public Button button;
        [SerializeField]
        public Text secondaryButtonText;
        [SerializeField]
        public Button secondaryButton;


        public override void Init(WidgetModel model)
        {
            var buttonModel = (DoubleButtonModel)model;

            this.buttonText.text = buttonModel.MainButton;
            // The handler is read from the model at click time, so a handler assigned after Init
            // is still called, and a null one makes the click do nothing.
            this.button.onClick.AddListener(() => buttonModel.onMainButtonClick?.Invoke());
            this.button.interactable = buttonModel.IsEnabled;

            this.secondaryButtonText.text = buttonModel.SecondaryButton;
            this.secondaryButton.onClick.AddListener(() => buttonModel.onSecondaryButtonClick?.Invoke());
            this.secondaryButton.interactable = buttonModel.IsEnabled;
        }
    }
}
