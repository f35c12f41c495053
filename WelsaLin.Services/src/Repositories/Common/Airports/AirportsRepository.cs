/*
 * Does for airports what the aircraft repository does for aircraft: it fetches the list from the
 * notification API, keeps a local SQLite copy, and reads it back with children. API data is mapped
 * with ToEntity into the domain Airport. The alias inside the namespace picks that type over any
 * Airport type in the imported response namespace. Saving replaces the stored list by deleting
 * first and then inserting or updating each airport.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.Common.Services;
using WelsaLin.Domain.Common.ValueObject;
using WelsaLin.Services.Repositories.Base;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Notify.Api.Contracts;
using Gardaria.Employee.Notify.Api.Entities.Response.ResponseAirport.v1;

namespace WelsaLin.Services.Repositories.Common.Airports
{
    using Airport = WelsaLin.Domain.Common.ValueObject.Airport;

    public class AirportsRepository : SqLiteRepository<Airport>, IAirportRepository
    {
        private readonly IApiCaller _caller;
        private readonly INotifyApiHandler _api;

        public AirportsRepository(INotifyApiHandler api, IApiCaller caller)
        {
            _api = api;
            _caller = caller;
        }

        public async Task<OperationResult<IEnumerable<Airport>>> GetAirportsFromApiAsync()
        {
            var response = await _caller.ExecuteAsync(async token => { return await _api.GetAirportsAsync(token); });
            // Exceptions thrown by ExecuteAsync are not caught and reach the caller; only a
            // failure the call reports is turned into an error result.
            return response.IsSuccess == false
                ? OperationResult<IEnumerable<Airport>>.Error(response.Errors)
                : OperationResult<IEnumerable<Airport>>.Success(response.Data.ToEntity());
        }

        public async Task<OperationResult<IEnumerable<Airport>>> GetAirportsFromLocalAsync()
        {
            var result = await GetAllWithChildrenAsync();
            return result.IsSuccess == false
                ? OperationResult<IEnumerable<Airport>>.Error(result.Errors)
                : OperationResult<IEnumerable<Airport>>.Success(result.Data);
        }

        public async Task<OperationResult<bool>> SaveAirportsAsync(IEnumerable<Airport> airports)
        {
            var resultToErase = await DeleteAllAsync();
            if (!resultToErase.IsSuccess) return OperationResult<bool>.Error(resultToErase.Errors);

            // Runs only after a successful delete, so a delete failure returns that error and no
            // airports are written.
            var insertUpdateAirportsResult = await InsertOrUpdateAllAsync(airports);
            if (!insertUpdateAirportsResult.IsSuccess)
                return OperationResult<bool>.Error(insertUpdateAirportsResult.Errors);

            // HasErrors covers items that failed one by one even though the batch call itself
            // succeeded.
            if (!insertUpdateAirportsResult.Data.HasErrors) return OperationResult<bool>.Success(true);

            return OperationResult<bool>.Error
            (
                new ErrorResult
                (
                    "An error has been detected when inserting or updating the collection, please check the AdditionalData property that contains the result of the operations of each element of the collection",
                    1,
                    null,
                    insertUpdateAirportsResult.Data
                )
            );
        }
    }
}
