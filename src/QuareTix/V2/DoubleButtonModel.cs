/*
 * Holds the two button labels, an enabled flag that starts true and one click callback per button.
 * The callbacks are kept out of JSON.
 */
using System;
using Newtonsoft.Json;

namespace QuareTix.V2
{
    public class DoubleButtonModel : WidgetModel
    {
        [JsonIgnore] public Action onMainButtonClick;
        [JsonIgnore] public Action onSecondaryButtonClick;

        private string mainButton;
        private string secondaryButton;
        /// <summary>
        /// Auto-property, so it reads false until something sets it.
        /// </summary>
        public override bool ShouldBeSerialized 
        { 
            get;
            set; 
        }

        public bool IsEnabled { get; set; } = true;

        public string MainButton
        {
            get { return mainButton; }
            set { mainButton = value; }
        }

        public string SecondaryButton
        {
            get { return secondaryButton; }
            set { secondaryButton = value; }
        }

    }
}
