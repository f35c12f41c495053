namespace Gardaria.Employee.Notify.Entities.DataModel.AdditionalCrew.Enum
{
    /// <summary>
    /// Starts at 1, so a default of 0 matches no member.
    /// </summary>
    public enum AdditionalCrewProcessEnum
    {
        Open = 1,
        Closed,
        Completed,
        Error
    }
}
