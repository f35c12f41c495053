/*
 * Fetches sections from the API and, only on success, hands them to the repository's
 * ResetLocalAsync. The caller gets the API result only if that local step also succeeds.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using WelsaLin.Domain.CabinAnnualRouteCheck.Services;
using WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject;
using WelsaLin.CrossCutting.ComponentModel;

namespace WelsaLin.UseCases.CabinAnnualRouteCheck
{
    public class GetCarckSectionsFromApiApplicationService
    {
        private readonly ICabinAnnualRouteCheckSectionRepository _repo;

        public GetCarckSectionsFromApiApplicationService(ICabinAnnualRouteCheckSectionRepository repo)
        {
            _repo = repo;
        }

        public async Task<OperationResult<IEnumerable<Section>>> ExecuteAsync()
        {
            var carckSectionFromApiResult = await _repo.GetFromApiAsync();
            if (!carckSectionFromApiResult.IsSuccess)
            {
                // An API failure returns before the local store is touched, so it is left as it
                // was.
                return carckSectionFromApiResult;
            }

            var result = await _repo.ResetLocalAsync(carckSectionFromApiResult.Data);
            // If the local step fails, the fetched sections are dropped and only the reset errors
            // come back, so the caller sees a failure even though the API call worked.
            return result.IsSuccess
                ? carckSectionFromApiResult
                : OperationResult<IEnumerable<Section>>.Error(result.Errors);
        }
    }
}
