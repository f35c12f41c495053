/*
 * Report permission codes start at 1, so 0 names no member. FlightReport is 13 and LineCheckReport
 * is pinned to 15, so no member takes 14.
 */
namespace Gardaria.Employee.Notify.Api.Entities.Response.Permissions
{
    public enum ResponseReportPermissionsEnum
    {
        Simulator = 1,
        Asr,
        Csr,
        Iso,
        Fatigue,
        LineCheck,
        Vibration,
        MedicalLeaves,
        ExcessActivity,
        Moc,
        AdditionalCrew,
        AdditionalManagementCrew,
        FlightReport,
        LineCheckReport = 15
    }
}
