/*
 * Refreshes the aircraft list from the remote API and saves it locally. A save is attempted
 * whatever the fetch outcome. A failed save turns into an error result; otherwise the fetch result
 * is returned.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.Common.Services;
using WelsaLin.Domain.Common.ValueObject;

namespace WelsaLin.UseCases.Common.Aircrafts
{
    public class GetAircraftsFromApiApplicationService
    {
        private readonly IAircraftRepository _aircraftRepository;

        public GetAircraftsFromApiApplicationService(IAircraftRepository aircraftRepository)
        {
            _aircraftRepository = aircraftRepository;
        }

        public async Task<OperationResult<IEnumerable<Aircraft>>> ExecuteAsync()
        {
            var aircraftsResult = await _aircraftRepository.GetAircraftsFromApiAsync();
            if (!aircraftsResult.IsSuccess)
            {
                // On a failed fetch the data becomes an empty sequence. An empty list is then
                // saved, and the returned result is the same failed result object, now holding
                // empty data.
                aircraftsResult.Data = Enumerable.Empty<Aircraft>();
            }

            var operationResultSave = await _aircraftRepository.SaveAircraftsAsync(aircraftsResult.Data);
            return !operationResultSave.IsSuccess ? OperationResult<IEnumerable<Aircraft>>.Error(operationResultSave.Errors) : aircraftsResult;
        }
    }
}
