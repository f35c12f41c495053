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
        DutyTimeExceedance,

        /// <summary>
        /// Simulator report; the same value as Simulator.
        /// </summary>
        SIM = Simulator,

        /// <summary>
        /// The same value as Simulator.
        /// </summary>
        SimReport = Simulator,

        /// <summary>
        /// Line check report; the same value as LineCheck.
        /// </summary>
        LC = LineCheck,

        /// <summary>
        /// The same value as LineCheck.
        /// </summary>
        LineCheckReport = LineCheck,

        /// <summary>
        /// Excess activity (duty time exceedance) report; the same value as DutyTimeExceedance.
        /// </summary>
        ExcessActivityReport = DutyTimeExceedance,

        /// <summary>
        /// The same value as DutyTimeExceedance.
        /// </summary>
        DutyCrewActivityTimeExceedance = DutyTimeExceedance
    }
}
