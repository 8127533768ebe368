// Stand-in for the colour picker component: its channel enum (it shipped with the dev menu sources, beside the picker).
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
