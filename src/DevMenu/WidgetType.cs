/*
 * Lists the widget kinds a Widget's Type field can hold.
 */
namespace DevMenu
{
    public enum WidgetType
    {
        Preset,
        
        Tumbler,
        
        Slider,
        
        Button,
        
        Switch,
        
        Color,
        
    }
}
