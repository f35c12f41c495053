/*
 * States of a simulator report: blank, completed, with changes or error.
 */
namespace Gardaria.Employee.Notify.MVVM.Models.SimulatorModels
{
    public enum SimulatorReportStatus
    {
        Blank,
        Completed,
        WithChanges,
        Error
    }
}
