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

        /// <summary>
        /// The value label is not set here, so its text comes from elsewhere.
        /// </summary>
        public override void Init(WidgetModel model)
        {
            var switchModel = (SwitchModel)model;

            this.leftButton.onClick.AddListener(() => switchModel.OnLeftClick());
            this.rightButton.onClick.AddListener(() => switchModel.OnRightClick());
        }
    }

}
