namespace Gardaria.Employee.Notify.MVVM.Models.MedicalLeave
{
    /// <summary>
    /// Action to take on a medical leave.
    /// </summary>
    public enum MadicalLeaveAction
    {
        SendMedicalLeave,
        UpdateMedicalLeave,
        DischargeMedicalLeave,

        /// <summary>
        /// Sending the files an existing leave still needs; its end date is already set.
        /// </summary>
        RequestNeedFiles
    }
}
