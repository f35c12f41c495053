namespace Gardaria.Employee.Notify.Entities.DataModel.FlightReport.Enum
{
    /// <summary>
    /// Returned by FlightReportFacility.Status.
    /// </summary>
    public enum FlightReportFacilityStatusEnum
    {
        Revision,
        Pending,
        Sent,
        Error,
        Modified
    }
}
