/*
 * Fetches the airport bases from the remote API and saves them locally, in the same pattern as the
 * aircraft and airport refresh services. A save is attempted after every fetch. The caller gets
 * the save errors if saving fails, and the fetch result otherwise.
 */
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.Common.Services;
using WelsaLin.Domain.Common.ValueObject;

namespace WelsaLin.UseCases.Common.Airports
{
    public class GetAirportBasesFromApiAndSaveLocalApplicationService
    {
        private readonly IAirportBasesRepository _airportBasesRepository;

        public GetAirportBasesFromApiAndSaveLocalApplicationService(IAirportBasesRepository airportBasesRepository)
        {
            _airportBasesRepository = airportBasesRepository;
        }

        public async Task<OperationResult<AirportBases>> ExecuteAsync()
        {
            var basesResult = await _airportBasesRepository.GetBasesFromApiAsync();
            if (!basesResult.IsSuccess)
            {
                // A failed fetch has its data replaced by AirportBases.Empty, and that empty value
                // is what gets saved.
                basesResult.Data = AirportBases.Empty;
            }

            var operationResultSave =
                await _airportBasesRepository.SaveBasesAsync(basesResult.Data);
            return !operationResultSave.IsSuccess
                ? OperationResult<AirportBases>.Error(operationResultSave.Errors)
                : basesResult ;
        }
    }
}
