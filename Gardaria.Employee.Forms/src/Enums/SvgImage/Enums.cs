namespace Gardaria.Employee.Forms.Enums.SvgImage
{
    /// <summary>
    /// Center comes last here, with value 2, not 0.
    /// </summary>
    public enum SvgImageVerticalAlignment
    {
        Top,
        Bottom,
        Center
    }

    public enum SvgImageHorizontalAlignment
    {
        Left,
        Right,
        Center
    }

    public enum SvgImageType
    {
        Foreground,
        Background,

        /// <summary>
        /// The plain image, drawn in front: the same as Foreground.
        /// </summary>
        Normal = Foreground,

        /// <summary>
        /// A round button drawn by the image itself, which fills the button: the same as
        /// Background.
        /// </summary>
        Rounded = Background
    }
}
