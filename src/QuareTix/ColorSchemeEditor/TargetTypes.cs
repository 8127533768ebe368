/*
 * Lists the kinds of object a color scheme can target.
 */
namespace QuareTix.ColorSchemeEditor
{
    public enum TargetTypes
    {
        MaterialSet,

        LineRenderer,
        
        TrailRenderer,
        
        SpriteRenderer,
        
        UiGraphic
    }
}
