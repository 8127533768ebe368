/*
 * Shows the model's current option text between left and right buttons. Clicks go to the model,
 * and when the model raises onWidgetValueChanged the text is refreshed from Options[Value].
 */
namespace QuareTix.V2
{
    using UnityEngine;
    using UnityEngine.UI;

    public class SwitchView : WidgetView
    {
        [SerializeField]
        public Text value;

        [SerializeField]
        private Button leftButton;
        [SerializeField]
        private Button rightButton;

        public override void Init(WidgetModel model)
        {
            var switchModel = (SwitchModel)model;
            this.label.text = switchModel.Label;
            // Value must be a valid index into Options, or this throws.
            this.value.text = switchModel.Options[switchModel.Value];
            switchModel.onWidgetValueChanged += () => this.value.text = switchModel.Options[switchModel.Value];

            this.leftButton.onClick.AddListener(() => switchModel.OnLeftClick());
            this.rightButton.onClick.AddListener(() => switchModel.OnRightClick());
        }
    }

}
