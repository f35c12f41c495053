namespace Gardaria.Employee.Forms.Controls.Collections
{
    /// <summary>
    /// VerticalGrid and VerticalGridHorizontalFlow are grids that scroll vertically, their items
    /// filling each row before the next, like Grid.
    /// </summary>
    public enum CollectionViewLayout
    {
        Horizontal,
        Grid,
        Carousel,
        Vertical,
        VerticalGrid,
        VerticalGridHorizontalFlow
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
