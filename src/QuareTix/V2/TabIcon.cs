/*
 * Names the icons a tab can show, from Cart to Wrench.
 */
namespace QuareTix.V2
{
    public enum TabIcon
    {
        Cart,

        Cross,

        Dice,

        Flask,

        Gear,

        Home,

        Image,

        Images,

        Palette,

        Wrench
    }
}
