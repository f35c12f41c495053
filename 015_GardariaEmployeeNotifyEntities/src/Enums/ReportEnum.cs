namespace Gardaria.Employee.Notify.Entities.Enums
{
    /// <summary>
    /// Values jump from 1 to 6. Vibration and the later members follow on as 7, 8 and 9.
    /// </summary>
    public enum ReportEnum
    {
        Simulator = 1,
        LineCheck = 6,
        Vibration,
        MedicalLeaves,
        DutyTimeExceedance
    }
}
