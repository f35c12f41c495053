/*
 * Fetches the current crew member's functionalities from the API, then narrows the returned result
 * to Procedures entries. These are sorted by their procedure type's order, then by their own
 * order. The crew id comes from IUserRepository.GetCurrentUserAsync. On failure the API result is
 * returned untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.DL.IRepository;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.Permissions;
using WelsaLin.Domain.Permissions.Services;
using WelsaLin.Domain.Permissions.ValueObject;

namespace WelsaLin.UseCases.Permissions
{
    public class GetPoceduresPermissionsFromApiApplicationService
    {
        readonly IFunctionalityPermissionRepository _appPermissionsRepository;
        readonly IUserRepository _userRepository;

        public GetPoceduresPermissionsFromApiApplicationService(IFunctionalityPermissionRepository appPermissionsRepository, IUserRepository userRepository)
        {
            _appPermissionsRepository = appPermissionsRepository;
            _userRepository = userRepository;
        }
        
        public async Task<OperationResult<IEnumerable<Functionality>>> ExecuteAsync()
        {
            var user = await _userRepository.GetCurrentUserAsync();
            var functionalities = await _appPermissionsRepository.GetPermissionsFromApiAsync(user.CrewData.CrewId);
            if (!functionalities.IsSuccess)
            {
                return functionalities;
            }

            // Only a successful response replaces the cache, so a failed call leaves the earlier
            // cached permissions in place; the full list is saved before the filtering below.
            await _appPermissionsRepository.SaveInLocalAsync(functionalities.Data);

            // Data is replaced on the same result object, so the caller gets the API call's
            // success state with only procedures inside. Example: entries with (procedure type
            // order, own order) of (2,1), (1,5) and (1,3) come back as (1,3), (1,5), (2,1). The
            // LINQ query is deferred and runs each time Data is enumerated.
            functionalities.Data = functionalities.Data.Where(f => f.FunctionalityType == KnownFunctionalityType.Procedures)
                                                       .OrderBy(f => f.ProcedureType.Order)
                                                       .ThenBy(f => f.Order);

            return functionalities;
        }
    }
}
