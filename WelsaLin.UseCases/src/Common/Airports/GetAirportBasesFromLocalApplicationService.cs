/*
 * Reads the airport bases from local storage only. ExecuteAsync returns the repository's
 * GetBasesFromLocalAsync result as it is, with no API call, no fallback and no handling of
 * failure.
 */
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.Common.Services;
using WelsaLin.Domain.Common.ValueObject;

namespace WelsaLin.UseCases.Common.Airports
{
    public class GetAirportBasesFromLocalApplicationService
    {
        private readonly IAirportBasesRepository _airportBasesRepository;

        public GetAirportBasesFromLocalApplicationService(IAirportBasesRepository airportBasesRepository)
        {
            _airportBasesRepository = airportBasesRepository;
        }

        public async Task<OperationResult<AirportBases>> ExecuteAsync()
        {
            return await _airportBasesRepository.GetBasesFromLocalAsync();
        }
    }
}
