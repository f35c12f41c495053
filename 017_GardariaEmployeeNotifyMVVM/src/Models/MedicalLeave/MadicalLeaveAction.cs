namespace Gardaria.Employee.Notify.MVVM.Models.MedicalLeave
{
    /// <summary>
    /// Action to take on a medical leave.
    /// </summary>
    public enum MadicalLeaveAction
    {
        SendMedicalLeave,
        UpdateMedicalLeave,
        DischargeMedicalLeave
    }
}
