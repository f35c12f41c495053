/*
 * Reads the annual route check sections from local storage only and returns the repository's
 * result unchanged.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using WelsaLin.Domain.CabinAnnualRouteCheck.Services;
using WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject;
using WelsaLin.CrossCutting.ComponentModel;

namespace WelsaLin.UseCases.CabinAnnualRouteCheck
{
    public class GetCarckSectionsFromLocalApplicationService
    {
        private readonly ICabinAnnualRouteCheckSectionRepository _repo;

        public GetCarckSectionsFromLocalApplicationService(ICabinAnnualRouteCheckSectionRepository repo)
        {
            _repo = repo;
        }

        public async Task<OperationResult<IEnumerable<Section>>> ExecuteAsync()
        {
            // A failed local read passes straight to the caller. There is no API fallback here;
            // the API service does that.
            return await _repo.GetFromLocalAsync();
        }
    }
}
