/*
 * Returns the locally held active functionalities of type View, sorted by Order. Unlike the
 * directory and external lists, entries typed Both are not included.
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
    public class GetViewPermissionsApplicationService
    {
        readonly IFunctionalityPermissionRepository _appPermissionsRepository;

        public GetViewPermissionsApplicationService(IFunctionalityPermissionRepository appPermissionsRepository)
        {
            _appPermissionsRepository = appPermissionsRepository;
        }
        
        public async Task<IEnumerable<Functionality>> ExecuteAsync()
        {
            // Only Data is read from the repository result; its success flag and errors are
            // discarded.
            var safePermissions = (await _appPermissionsRepository.GetActivePermissionsFromLocalAsync()).Data;
            return safePermissions.Where(f => f.FunctionalityType == KnownFunctionalityType.View).OrderBy(f => f.Order);
        }
    }
}
