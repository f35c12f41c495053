/*
 * Fetches the current crew member's functionality permissions from the API and returns that
 * result. The user comes from IManagementUser.GetAsync, and its crew id is sent to the repository.
 * The full list is saved locally only when the call succeeds. On failure the result is returned
 * without touching local storage.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.BL.IManagement;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.Permissions.Services;
using WelsaLin.Domain.Permissions.ValueObject;

namespace WelsaLin.UseCases.Permissions
{
    public class GetFunctionalitiesPermissionsAndSaveInLocalApplicationService
    {
        readonly IFunctionalityPermissionRepository _appPermissionsRepository;
        readonly IManagementUser _userManagement;

        public GetFunctionalitiesPermissionsAndSaveInLocalApplicationService(IFunctionalityPermissionRepository appPermissionsRepository, IManagementUser userManagement)
        {
            _appPermissionsRepository = appPermissionsRepository;
            _userManagement = userManagement;
        }
        
        public async Task<OperationResult<IEnumerable<Functionality>>> ExecuteAsync()
        {
            var user = await _userManagement.GetAsync();
            var functionalities = await _appPermissionsRepository.GetPermissionsFromApiAsync(user.CrewData.CrewId);

            // The list is saved unfiltered; no type filtering or ordering happens in this service.
            if (functionalities.IsSuccess)
            {
                await _appPermissionsRepository.SaveInLocalAsync(functionalities.Data);
            }

            return functionalities;
        }
    }
}
