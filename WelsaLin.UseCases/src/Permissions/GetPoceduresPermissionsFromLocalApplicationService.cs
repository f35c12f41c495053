/*
 * Reads the locally held active functionalities and returns only those of type Procedures. It uses
 * the same ordering as the API-backed procedures service: procedure type order first, then each
 * entry's own Order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.Permissions;
using WelsaLin.Domain.Permissions.Services;
using WelsaLin.Domain.Permissions.ValueObject;

namespace WelsaLin.UseCases.Permissions
{
    public class GetPoceduresPermissionsFromLocalApplicationService
    {
        readonly IFunctionalityPermissionRepository _appPermissionsRepository;

        public GetPoceduresPermissionsFromLocalApplicationService(IFunctionalityPermissionRepository appPermissionsRepository)
        {
            _appPermissionsRepository = appPermissionsRepository;
        }
        
        public async Task<IEnumerable<Functionality>> ExecuteAsync()
        {
            var localPermissions = await _appPermissionsRepository.GetActivePermissionsFromLocalAsync();

            // The repository result's success flag is not checked. ThenBy only orders entries that
            // share a procedure type order. The sequence is deferred until the caller enumerates
            // it.
            var procedures = localPermissions.Data.Where(f => f.FunctionalityType == KnownFunctionalityType.Procedures)
                                                  .OrderBy(f => f.ProcedureType.Order)
                                                  .ThenBy(f => f.Order);

            return procedures;
        }
    }
}
