/*
 * Names the tap animations; ViewTappedButtonBehavior plays each one and uses Fade by default.
 */
namespace Gardaria.Employee.Forms.Enums
{
    public enum AnimationType
    {
        Fade,
        FlipHorizontal,
        FlipVertical,
        Rotate,
        Scale,
        Shake
    }
}
