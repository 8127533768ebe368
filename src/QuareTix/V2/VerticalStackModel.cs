namespace QuareTix.V2
{
    /// <summary>
    /// Widgets stacked in one row of the menu, shown by the group view.
    /// </summary>
    public class VerticalStackModel : WidgetGroupModel
    {
    }
}
