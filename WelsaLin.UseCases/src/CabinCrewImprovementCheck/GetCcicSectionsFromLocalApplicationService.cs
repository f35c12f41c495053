/*
 * Reads the improvement-check sections from local storage and returns the repository's result
 * unchanged.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using WelsaLin.Domain.CabinCrewImprovementCheck.Services;
using WelsaLin.Domain.CabinCrewImprovementCheck.ValueObject;
using WelsaLin.CrossCutting.ComponentModel;

namespace WelsaLin.UseCases.CabinCrewImprovementCheck
{
    public class GetCcicSectionsFromLocalApplicationService
    {
        private readonly ICabinCrewImprovementCheckSectionRepository _repo;

        public GetCcicSectionsFromLocalApplicationService(ICabinCrewImprovementCheckSectionRepository repo)
        {
            _repo = repo;
        }

        public async Task<OperationResult<IEnumerable<SectionCcic>>> ExecuteAsync()
        {
            // No API fallback is attempted here; a local failure or empty data reaches the caller
            // as is.
            return await _repo.GetFromLocalAsync();
        }
    }
}
