/*
 * Fetches improvement-check sections from the API and, only on success, passes them to the
 * repository's ResetLocalAsync. The API result is returned only if that local step also succeeds.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using WelsaLin.Domain.CabinCrewImprovementCheck.Services;
using WelsaLin.Domain.CabinCrewImprovementCheck.ValueObject;
using WelsaLin.CrossCutting.ComponentModel;

namespace WelsaLin.UseCases.CabinCrewImprovementCheck
{
    public class GetCcicSectionsFromApiApplicationService
    {
        private readonly ICabinCrewImprovementCheckSectionRepository _repo;

        public GetCcicSectionsFromApiApplicationService(ICabinCrewImprovementCheckSectionRepository repo)
        {
            _repo = repo;
        }

        public async Task<OperationResult<IEnumerable<SectionCcic>>> ExecuteAsync()
        {
            var ccicSectionFromApiResult = await _repo.GetFromApiAsync();
            if (!ccicSectionFromApiResult.IsSuccess)
            {
                // The early return on API failure means the local store is never reset with
                // missing data.
                return ccicSectionFromApiResult;
            }

            var result = await _repo.ResetLocalAsync(ccicSectionFromApiResult.Data);
            // A failed local step discards the fetched sections and returns only the reset errors,
            // so success needs both steps to work.
            return result.IsSuccess
                ? ccicSectionFromApiResult
                : OperationResult<IEnumerable<SectionCcic>>.Error(result.Errors);
        }
    }
}
