namespace Gardaria.Employee.Notify.Entities.DataModel.MoreOptions
{
    /// <summary>
    /// Side a flow layout lines its items up from: LEFT fills each line left to right, RIGHT
    /// fills it right to left.
    /// </summary>
    public enum Alignment
    {
        LEFT,
        RIGHT
    }
}
