/*
 * Reads functionality permissions from the notify API by crew id and keeps them in a local store
 * through the SqLiteRepository base class. Local reads return either every stored functionality or
 * only those flagged IsActive. A save deletes all stored rows and then inserts the given set.
 */
namespace WelsaLin.Services.Repositories.Permissions
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    using Gardaria.Employee.BL.IManagement;
    using Gardaria.Employee.Notify.Api.Contracts;

    using WelsaLin.CrossCutting.ComponentModel;
    using WelsaLin.Domain.Permissions.ValueObject;
    using WelsaLin.Domain.Permissions.Services;
    using WelsaLin.Services.Repositories.Base;

    public class FunctionalityPermissionRepository : SqLiteRepository<Functionality>, IFunctionalityPermissionRepository
    {
        private readonly IApiCaller _caller;
        private readonly INotifyApiHandler _api;

        public FunctionalityPermissionRepository(INotifyApiHandler api, IApiCaller caller)
        {
            _api = api;
            _caller = caller;
        }

        public async Task<OperationResult<IEnumerable<Functionality>>> GetPermissionsFromApiAsync(int crewId)
        {
            // The crew id is sent as a string, so 42 becomes "42". The caller's result is returned
            // unchanged.
            return await _caller.ExecuteAsync(async (token) =>
                await _api.GetFunctionalitiesPermissionsAsync(token, crewId.ToString()));
        }

        #region Local

        [System.Obsolete("This method is obsolete. Use GetActivePermissionsFromLocalAsync instead.")]
        public async Task<OperationResult<IEnumerable<Functionality>>> GetPermissionsFromLocalAsync()
        {
            OperationResult<IEnumerable<Functionality>> resultItems = await GetAllWithChildrenAsync();
            return resultItems.IsSuccess ?
                OperationResult<IEnumerable<Functionality>>.Success(resultItems.Data) : OperationResult<IEnumerable<Functionality>>.Error(resultItems.Errors);
        }

        public async Task<OperationResult<IEnumerable<Functionality>>> GetActivePermissionsFromLocalAsync()
        {
            OperationResult<IEnumerable<Functionality>> resultItems = await GetAllWithChildrenAsync();
            // The Where filter is deferred, so IsActive is checked only when the caller enumerates
            // the data.
            return !resultItems.IsSuccess ?
                OperationResult<IEnumerable<Functionality>>.Error(resultItems.Errors) :
                OperationResult<IEnumerable<Functionality>>.Success(resultItems.Data.Where(functionality => functionality.IsActive));
        }

        public async Task<OperationResult<bool>> SaveInLocalAsync(IEnumerable<Functionality> permissions)
        {
            // Deleting then inserting replaces the whole table. A failed delete stops the method
            // before anything is inserted.
            OperationResult<bool> resultDelete = await DeleteAllAsync();
            if (!resultDelete.IsSuccess)
            {
                return OperationResult<bool>.Error(resultDelete.Errors);
            }

            // The insert's result is not examined, so Success(true) is returned as soon as the
            // call completes.
            await InsertOrUpdateAllWithChildrenAsync(permissions);
            return OperationResult<bool>.Success(true);
        }

        #endregion
    }
}
