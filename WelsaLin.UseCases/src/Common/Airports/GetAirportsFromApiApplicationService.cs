/*
 * Refreshes the airport list from the remote API and stores it locally. The save step runs even
 * after a failed fetch. Only a failed save changes the outcome into an error result; otherwise the
 * fetch result goes back to the caller.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.Common.Services;
using WelsaLin.Domain.Common.ValueObject;

namespace WelsaLin.UseCases.Common.Airports
{
    public class GetAirportsFromApiApplicationService
    {
        private readonly IAirportRepository _airportRepository;

        public GetAirportsFromApiApplicationService(IAirportRepository airportRepository)
        {
            _airportRepository = airportRepository;
        }

        public async Task<OperationResult<IEnumerable<Airport>>> ExecuteAsync()
        {
            var airportsResult = await _airportRepository.GetAirportsFromApiAsync();
            if (!airportsResult.IsSuccess)
            {
                // With the fetch failed, an empty sequence is saved and returned in place of the
                // data.
                airportsResult.Data = Enumerable.Empty<Airport>();
            }

            var operationResultSave = await _airportRepository.SaveAirportsAsync(airportsResult.Data);
            return !operationResultSave.IsSuccess ? OperationResult<IEnumerable<Airport>>.Error(operationResultSave.Errors) : airportsResult;
        }
    }
}
