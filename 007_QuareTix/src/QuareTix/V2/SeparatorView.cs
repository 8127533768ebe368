namespace QuareTix.V2
{
    public class SeparatorView : WidgetView
    {
        /// <summary>
        /// A separator only shows itself and has no model data to bind.
        /// </summary>
        public override void Init(WidgetModel model)
        {
        }
    }
}
