/*
 * Returns the active functionality permissions from local storage, unfiltered and unsorted. The
 * result comes back exactly as GetActivePermissionsFromLocalAsync reports it, including its
 * success flag and errors.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.Permissions.Services;
using WelsaLin.Domain.Permissions.ValueObject;

namespace WelsaLin.UseCases.Permissions
{
    public class GetFunctionalitiesPermissionsSavedInLocalApplicationService
    {
        readonly IFunctionalityPermissionRepository _appPermissionsRepository;

        public GetFunctionalitiesPermissionsSavedInLocalApplicationService(IFunctionalityPermissionRepository appPermissionsRepository)
        {
            _appPermissionsRepository = appPermissionsRepository;
        }
        
        public async Task<OperationResult<IEnumerable<Functionality>>> ExecuteAsync()
        {
            return await _appPermissionsRepository.GetActivePermissionsFromLocalAsync();
        }
    }
}
