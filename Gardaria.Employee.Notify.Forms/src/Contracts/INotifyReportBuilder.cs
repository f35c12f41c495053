using Gardaria.Employee.Forms.Contracts;

namespace Gardaria.Employee.Notify.Forms.Contracts
{
    /// <summary>
    /// The report builder of the crew area, registered apart from the core one so the crew's
    /// sections and sub-report dialogs build the crew controls (drawings, signatures, sub-report
    /// buttons) while other areas keep the base controls.
    /// </summary>
    public interface INotifyReportBuilder : IReportBuilder
    {
    }
}
