/*
 * Line style and weight choices; None and Unknown come first, so they are each enum's zero
 * default.
 */
namespace LatNavNet
{
    public enum LineStyle
    {
        None,
        Solid,
        Dots,
        Dash,
        DashDot,
        DashDotDot,
        ShortDash
    }

    //-------------------------------------------------------------------------
    public enum LineWeight
    {
        Unknown,
        Light,
        Medium,
        Heavy,
        VeryHeavy,
    }
}
