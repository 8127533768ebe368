namespace QuareTix.V2
{
    /// <summary>
    /// The kind of choice widget a DropdownModel stands for.
    /// </summary>
    public enum WidgetType
    {
        Dropdown,

        Radiobuttons
    }
}
