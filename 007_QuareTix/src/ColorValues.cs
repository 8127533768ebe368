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
