namespace Gardaria.Employee.MVVM.Utils.Presentation
{
    /// <summary>
    /// Steady is the first member, so it is the default value.
    /// </summary>
    public enum PresentationStatus
    {
        // The default state. The view layer is showing
        Steady,

        // The presenter is trying to open a screen. But the opening process is not finished yet.
        Opening,

        // The presenter is trying to close a screen. But the closing process is not finished yet.
        Closing
    }
}
