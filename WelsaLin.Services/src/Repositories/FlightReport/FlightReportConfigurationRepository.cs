/*
 * Fetches the flight report configuration from the remote API or from local SQLite storage, and
 * replaces the stored copy when saving. The API path gets a token through _caller.ExecuteAsync,
 * calls GetFlightReportConfigurationAsync and converts the response with ToEntity. The local path
 * reads all records and uses only the first one. Each method turns a failed underlying result into
 * an OperationResult error that carries the same Errors.
 */
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Notify.Api.Contracts;
using Gardaria.Employee.Notify.Api.Entities.Extensions;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.FlightReport.Services;
using WelsaLin.Domain.FlightReport.ValueObject;
using WelsaLin.Services.Repositories.Base;

namespace WelsaLin.Services.Repositories.FlightReport
{
    public class FlightReportConfigurationRepository : SqLiteRepository<FlightReportConfiguration>, IFlightReportConfigurationRepository
    {
        private readonly IApiCaller _caller;
        private readonly INotifyApiHandler _api;

        public FlightReportConfigurationRepository(INotifyApiHandler api, IApiCaller caller)
        {
            _api = api;
            _caller = caller;
        }

        /// <summary>
        /// ToEntity runs only after the call succeeds, and a failed call returns its errors without
        /// any conversion.
        /// </summary>
        public async Task<OperationResult<FlightReportConfiguration>> GetConfigurationFromApiAsync() 
        {
            var result = await _caller.ExecuteAsync(async (string token) =>
            {
                return await _api.GetFlightReportConfigurationAsync(token);
            });
            if (!result.IsSuccess)
            {
                return OperationResult<FlightReportConfiguration>.Error(result.Errors);
            }
            return OperationResult<FlightReportConfiguration>.Success(result.Data.ToEntity());
        }

        public async Task<OperationResult<FlightReportConfiguration>> GetConfigurationFromLocalAsync()
        {
            var result = await GetAllWithChildrenAsync();
            if (!result.IsSuccess)
            {
                return OperationResult<FlightReportConfiguration>.Error(result.Errors);
            }
            // An empty table gives FlightReportConfiguration.Empty as a success rather than null.
            var configuration = result.Data.FirstOrDefault();
            return OperationResult<FlightReportConfiguration>.Success(configuration ?? FlightReportConfiguration.Empty);
        }

        /// <summary>
        /// The delete comes before the insert so that one configuration record remains, and a
        /// failed delete stops the save before anything is written.
        /// </summary>
        public async Task<OperationResult<bool>> SaveConfigurationAsync(FlightReportConfiguration configuration)
        {
            // DELETE EXISTING ITEMS
            var deleteResult = await DeleteAllAsync();
            if (!deleteResult.IsSuccess)
            {
                return OperationResult<bool>.Error(deleteResult.Errors);
            }

            // The read path uses GetAllWithChildrenAsync, while this write goes through
            // InsertOrUpdateAsync, not the WithChildren variant used by the other repositories
            // here.
            var insertResult = await InsertOrUpdateAsync(configuration);
            if (!insertResult.IsSuccess)
            {
                return OperationResult<bool>.Error(insertResult.Errors);
            }
            return OperationResult<bool>.Success(true);
        }
    }
}
