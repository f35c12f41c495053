/*
 * Declares flight report operations: reading reports from the API or local storage, sending them,
 * emailing pending ones, and local insert, update and delete. It extends ICronManagement, so any
 * implementation also supplies the fire-and-forget StartCronIfNeededAndForget.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel.Users;
using WelsaLin.CrossCutting.ComponentModel;
using Gardaria.Employee.Notify.Entities.DataModel;

namespace Gardaria.Employee.Notify.BL.IManagement
{
    public interface IManagementFlightReport: ICronManagement
    {
        /// <summary>
        /// fromDb defaults to false. The list read and both sends come wrapped in OperationResult,
        /// while the single-report lookups return the report itself.
        /// </summary>
        Task<OperationResult<IEnumerable<Entities.DataModel.FlightReport.FlightReport>>> GetAsync(bool fromDb = false);
        Task<Entities.DataModel.FlightReport.FlightReport> GetFromLocalAsync(string id);
        Task<Entities.DataModel.FlightReport.FlightReport> GetFromLocalByReportIdentityAsync(string reportIdentity);
        Task<Entities.DataModel.FlightReport.FlightReport> GetFromApiAsync(Entities.DataModel.FlightReport.FlightReport flight);
        Task TryToGetReportFromApiAndCheckIfHasConflictsAsync(Entities.DataModel.FlightReport.FlightReport report);

        Task<OperationResult<Entities.DataModel.FlightReport.FlightReport>> SendAsync(Entities.DataModel.FlightReport.FlightReport report);
        Task<OperationResult<bool>> SendPendingReportsByEmailAsync();

        /// <summary>
        /// Unlike the other members, this one is synchronous and returns a FlightReport rather than
        /// a Task.
        /// </summary>
        Entities.DataModel.FlightReport.FlightReport DeleteSavedIncompleted(Entities.DataModel.FlightReport.FlightReport report);
        Task DeleteAsync(Entities.DataModel.FlightReport.FlightReport report);
        Task InsertAsync(Entities.DataModel.FlightReport.FlightReport report);
        Task UpdateAsync(Entities.DataModel.FlightReport.FlightReport report, EmployeeUser user);
    }
}
