/*
 * Declares the MOC report operations: reading a station's estimated waiting time, sending a report
 * and later updating its files and description by case id, reading one case, the list or the
 * general data, marking technician arrival, and fetching files by id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Notify.Entities.DataModel;

namespace Gardaria.Employee.Notify.BL.IManagement
{
    public interface IManagementMocReport
    {
        Task<MocEstimatedWaitingTime> GetMocEstimatedWaitingTimeAsync(string station);
        
        Task SendMocReportAsync(MocReport report);
        
        Task UpdateMocReportFilesAndDescriptionAsync(string mocCaseId, MocReport report);
        
        Task<MocCase> GetMocDetailAsync(string mocCaseId);
        
        Task<List<MocListItem>> GetMocListAsync();

        Task<MocData> GetMocDataAsync();

        Task MarkTechnicianArrivalAsync(string mocCaseId);

        Task<List<MocDetailFile>> GetMocFilesAsync(List<string> filesIds);
    }
}
