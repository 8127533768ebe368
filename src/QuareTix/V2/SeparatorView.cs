/*
 * Displays a separator's label, and any other model type throws on the cast.
 */
namespace QuareTix.V2
{
    public class SeparatorView : WidgetView
    {
        public override void Init(WidgetModel model)
        {
            this.label.text = ((SeparatorModel)model).Label;
        }
    }
}
