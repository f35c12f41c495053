/*
 * Declares a fire-and-forget start for a recurring job, which returns void and so cannot be
 * awaited, and an asynchronous send of a DutyTimeExceedance report.
 */
using System.Threading.Tasks;
using Gardaria.Employee.Notify.Entities.DataModel;

namespace Gardaria.Employee.Notify.BL.IManagement
{
    public interface ICronManagement
    {
        void StartCronIfNeededAndForget();
    }

    public interface IManagementExcessActivityReport
    {
        Task SendReportAsync(DutyTimeExceedance report);
    }
}
