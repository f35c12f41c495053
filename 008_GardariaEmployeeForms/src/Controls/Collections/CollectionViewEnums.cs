namespace Gardaria.Employee.Forms.Controls.Collections
{
    public enum CollectionViewLayout
    {
        Horizontal,
        Grid,
        Carousel,
        Vertical
    }

    /// <summary>
    /// None is 0, so snapping is off unless set.
    /// </summary>
    public enum SnapStyle
    {
        None,
        Start,
        Center
    }

    public enum DragAndDropTrigger
    {
        LongTap,
        Pan
    }

    public enum DragAndDropDirection
    {
        Free,
        VerticalOnly,
        HorizontalOnly
    }

    public enum ScrollSpeed
    {
        Normal,
        Slower,
        Slowest
    }
}
