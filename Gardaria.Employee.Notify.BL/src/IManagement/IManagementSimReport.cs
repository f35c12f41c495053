/*
 * Declares a single async contract that sends a SIM report request.
 */
using Gardaria.Employee.Notify.Api.Entities.Request.SIMAnswersRequest;
using System.Threading.Tasks;

namespace Gardaria.Employee.Notify.BL.IManagement
{
    public interface IManagementSimReport
    {
        public Task SendReportAsync(SimReportRequest report);

    }
}
