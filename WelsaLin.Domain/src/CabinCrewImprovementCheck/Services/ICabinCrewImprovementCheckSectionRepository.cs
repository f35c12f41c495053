/*
 * Declares fetch, local read and local reset for SectionCcic lists; the getters and
 * ResetLocalAsync share IEnumerable<SectionCcic>, so a fetched list can be passed straight to
 * ResetLocalAsync.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.CabinCrewImprovementCheck.ValueObject;

namespace WelsaLin.Domain.CabinCrewImprovementCheck.Services
{
    public interface ICabinCrewImprovementCheckSectionRepository
    {
        Task<OperationResult<IEnumerable<SectionCcic>>> GetFromApiAsync();

        Task<OperationResult<IEnumerable<SectionCcic>>> GetFromLocalAsync();

        Task<OperationResult<bool>> ResetLocalAsync(IEnumerable<SectionCcic> sections);
    }
}
