// Stand-in for the colour picker component: its channel enum (moved here from 007, where the picker shipped).
/// <summary>
/// Channel selectors: three RGB plus alpha, then three HSV components.
/// </summary>
public enum ColorValues
{
    R,
    G,
    B,
    A,
    Hue,
    Saturation,
    Value
}
