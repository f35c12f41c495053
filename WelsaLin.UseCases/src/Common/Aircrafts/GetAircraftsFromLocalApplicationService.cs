/*
 * Reads the aircraft list from local storage only. ExecuteAsync returns the repository's
 * GetAircraftsFromLocalAsync result unchanged, with no fallback to the API and no handling of
 * failure or empty data.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.Common.Services;
using WelsaLin.Domain.Common.ValueObject;

namespace WelsaLin.UseCases.Common.Aircrafts
{
    public class GetAircraftsFromLocalApplicationService
    {
        private readonly IAircraftRepository _aircraftRepository;

        public GetAircraftsFromLocalApplicationService(IAircraftRepository aircraftRepository)
        {
            _aircraftRepository = aircraftRepository;
        }

        public async Task<OperationResult<IEnumerable<Aircraft>>> ExecuteAsync()
        {
            return await _aircraftRepository.GetAircraftsFromLocalAsync();
        }
    }
}
