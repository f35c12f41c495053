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
        scaleOut
    }
}
