/*
 * Report permission codes 1 to 16; Simulator, LineCheck, Vibration and MedicalLeaves match
 * ReportEnum's numbers, for example LineCheck is 6 in both.
 */
namespace Gardaria.Employee.Notify.Entities.Enums
{
    public enum ReportPermissionsEnum
    {
        Simulator = 1,
        Asr = 2,
        Csr = 3,
        Iso = 4,
        Fatigue = 5,
        LineCheck = 6,
        Vibration = 7,
        MedicalLeaves = 8,
        ExcessActivity = 9,
        Moc = 10,
        AdditionalCrew = 11,
        AdditionalManagementCrew = 12,
        FlightReport = 13,
        SimulatorReport = 14,
        LineCheckReport = 15,
        HopOnRequest = 16
    }
}
