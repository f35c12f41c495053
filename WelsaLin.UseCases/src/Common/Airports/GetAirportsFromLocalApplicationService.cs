/*
 * Reads the airport list from local storage only. ExecuteAsync returns the repository's
 * GetAirportsFromLocalAsync result unchanged, without contacting the API or treating failure or
 * empty data specially.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.Common.Services;
using WelsaLin.Domain.Common.ValueObject;

namespace WelsaLin.UseCases.Common.Airports
{
    public class GetAirportsFromLocalApplicationService
    {
        private readonly IAirportRepository _airportRepository;

        public GetAirportsFromLocalApplicationService(IAirportRepository airportRepository)
        {
            _airportRepository = airportRepository;
        }

        public async Task<OperationResult<IEnumerable<Airport>>> ExecuteAsync()
        {
            return await _airportRepository.GetAirportsFromLocalAsync();
        }
    }
}
