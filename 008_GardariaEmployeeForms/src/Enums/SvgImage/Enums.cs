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
        Background
    }
}
