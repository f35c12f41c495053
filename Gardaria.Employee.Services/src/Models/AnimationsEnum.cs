namespace Gardaria.Employee.Services.Models
{
    /// <summary>
    /// Entry and exit animations come in matching pairs, so a show and its dismissal can use
    /// opposite directions.
    /// </summary>
    public enum AnimationsEnum
    {
        enterBottom,
        enterLeft,
        enterRight,
        enterTop,
        exitBottom,
        exitLeft,
        exitRight,
        exitTop,
        fadeIn,
        fadeOut,
        flipIn,
        flipOut,
        scaleIn,
        scaleOut,
        /// <summary>
        /// Snack bar entrance styles, named by the motion they show; the platform snack bar picks
        /// its animation from these and uses its default for any value it does not map.
        /// </summary>
        None,
        NotAnimatedWithLongText,
        SlideFromBottomToTop,
        SlideHorizontalLeftToRight,
        SlideHorizontalRightToLeft,
        SlideVerticalLeftToRight,
        SlideVerticalRightToLeft,
        ApparitionLeftToRight,
        ApparitionVertical,
        RotationLeftToRight
    }
}
