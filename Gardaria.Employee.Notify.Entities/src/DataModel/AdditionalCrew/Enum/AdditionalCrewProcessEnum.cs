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
        Error,

        /// <summary>
        /// A new request, still open to changes; the same value as Open.
        /// </summary>
        Available = Open
    }
}
