using System;

namespace QuareTix.V2
{
    /// <summary>
    /// A/B test model
    /// </summary>
    public class AbTestModel : WidgetModel
    {
        /// <summary>
        /// Fires when the selected test group changes.
        /// </summary>
        public Action onGroupChanged;

        /// <summary>
        /// Fires when reset
        /// </summary>
        public Action onReset;

        /// <summary>
        /// Off unless set, like the other models here.
        /// </summary>
        public override bool ShouldBeSerialized { get; set; }
    }
}
