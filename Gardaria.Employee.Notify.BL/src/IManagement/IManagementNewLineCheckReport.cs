/*
 * Mirrors the line check contract, with reset, read one or all and delete all, but stores
 * NewLineCheckReport values. Sending still takes LineCheckReportRequest objects.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Notify.Api.Entities.Request.Line_Check_Request;
using WelsaLin.Domain.LineCheck.ValueObject;

namespace Gardaria.Employee.Notify.BL.IManagement
{
    public interface IManagementNewLineCheckReport
    {
        Task ResetAsync(List<NewLineCheckReport> report);
        
        Task<NewLineCheckReport> GetAsync();
        
        Task<List<NewLineCheckReport>> GetAllAsync();
        
        Task DeleteAllAsync();

        Task SendAsync(List<LineCheckReportRequest> reports);
    }
}
