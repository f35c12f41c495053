/*
 * Declares storage of LineCheckReport values: reset from a list, read one or all, and delete all.
 * Sending takes a list of LineCheckReportRequest objects, a different type from the stored
 * reports.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Notify.Api.Entities.Request.Line_Check_Request;
using WelsaLin.Domain.LineCheck.ValueObject;

namespace Gardaria.Employee.Notify.BL.IManagement
{
    public interface IManagementLineCheckReport
    {
        Task ResetAsync(List<LineCheckReport> report);
        
        Task<LineCheckReport> GetAsync();
        
        Task<List<LineCheckReport>> GetAllAsync();
        
        Task DeleteAllAsync();

        Task SendAsync(List<LineCheckReportRequest> reports);
    }
}
