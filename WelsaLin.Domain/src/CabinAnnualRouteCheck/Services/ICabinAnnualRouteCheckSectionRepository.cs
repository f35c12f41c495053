/*
 * Declares fetch, local read and local reset for Section lists; the getters and ResetLocalAsync
 * share IEnumerable<Section>, so a fetched list can be passed straight to ResetLocalAsync.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject;

namespace WelsaLin.Domain.CabinAnnualRouteCheck.Services
{
    public interface ICabinAnnualRouteCheckSectionRepository
    {
        Task<OperationResult<IEnumerable<Section>>> GetFromApiAsync();

        Task<OperationResult<IEnumerable<Section>>> GetFromLocalAsync();

        Task<OperationResult<bool>> ResetLocalAsync(IEnumerable<Section> sections);
    }
}
