/*
 * Returns the locally held active functionalities for the directory, meaning those typed Directory
 * or Both, ordered by Order. It reads only through GetActivePermissionsFromLocalAsync and makes no
 * API call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.Permissions;
using WelsaLin.Domain.Permissions.Services;
using WelsaLin.Domain.Permissions.ValueObject;

namespace WelsaLin.UseCases.Permissions
{
    public class GetDirectoryAppPermissionsApplicationService
    {
        readonly IFunctionalityPermissionRepository _appPermissionsRepository;

        public GetDirectoryAppPermissionsApplicationService(IFunctionalityPermissionRepository appPermissionsRepository)
        {
            _appPermissionsRepository = appPermissionsRepository;
        }
        
        public async Task<IEnumerable<Functionality>> ExecuteAsync()
        {
            // Only Data is used from the repository result; its IsSuccess flag and errors are not
            // consulted.
            var safePermissions = (await _appPermissionsRepository.GetActivePermissionsFromLocalAsync()).Data;
            return safePermissions.Where(f => f.FunctionalityType == KnownFunctionalityType.Both || f.FunctionalityType == KnownFunctionalityType.Directory).OrderBy(f => f.Order);
        }
    }
}
