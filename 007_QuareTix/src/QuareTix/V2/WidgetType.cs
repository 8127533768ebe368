namespace QuareTix.V2
{
    /// <summary>
    /// How a DropdownModel's choices are shown.
    /// </summary>
    public enum WidgetType
    {
        Dropdown,

        Radiobuttons
    }
}
