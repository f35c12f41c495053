/*
 * Declares permission access: an API fetch by crew id, local save, and local reads, all as
 * Functionality sequences wrapped in OperationResult.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.Permissions.ValueObject;

namespace WelsaLin.Domain.Permissions.Services
{
    public interface IFunctionalityPermissionRepository
    {
        Task<OperationResult<IEnumerable<Functionality>>> GetPermissionsFromApiAsync(int crewId);

        /// <summary>
        /// Any caller of this method gets an Obsolete compiler warning;
        /// GetActivePermissionsFromLocalAsync has the same signature, so callers can switch with no
        /// other change.
        /// </summary>
        [System.Obsolete("This method is obsolete. Use GetActivePermissionsFromLocalAsync instead.")]
        Task<OperationResult<IEnumerable<Functionality>>> GetPermissionsFromLocalAsync();

        Task<OperationResult<bool>> SaveInLocalAsync(IEnumerable<Functionality> permissions);
        Task<OperationResult<IEnumerable<Functionality>>> GetActivePermissionsFromLocalAsync();
    }
}
