/*
 * Keeps a local SQLite copy of aircraft data in step with the notification API.
 * GetAircraftsFromApiAsync fetches through the shared API caller, GetAircraftsFromLocalAsync reads
 * the stored rows with their children, and SaveAircraftsAsync replaces the stored set. The usual
 * order is to fetch from the API, then save, then read locally. Every method re-wraps the
 * underlying result as an OperationResult of its public type and passes any errors through
 * unchanged.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.Common.Services;
using WelsaLin.Domain.Common.ValueObject;
using WelsaLin.Services.Repositories.Base;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Notify.Api.Contracts;

namespace WelsaLin.Services.Repositories.Airport
{
    public class AircraftsRepository : SqLiteRepository<Aircraft>, IAircraftRepository
    {
        private readonly IApiCaller _caller;
        private readonly INotifyApiHandler _api;

        public AircraftsRepository(INotifyApiHandler api, IApiCaller caller)
        {
            _api = api;
            _caller = caller;
        }

        /// <summary>
        ///     Obtiene aeronaves de la API
        /// </summary>
        /// <returns></returns>
        public async Task<OperationResult<IEnumerable<Aircraft>>> GetAircraftsFromApiAsync()
        {
            // The API data goes to Success as is, with no mapping step. Exceptions thrown by
            // ExecuteAsync are not caught here, so they reach the caller.
            var response = await _caller.ExecuteAsync(async token => { return await _api.GetAircraftsAsync(token); });

            return response.IsSuccess == false
                ? OperationResult<IEnumerable<Aircraft>>.Error(response.Errors)
                : OperationResult<IEnumerable<Aircraft>>.Success(response.Data);
        }

        public async Task<OperationResult<IEnumerable<Aircraft>>> GetAircraftsFromLocalAsync()
        {
            var bdResult = await GetAllWithChildrenAsync();
            return bdResult.IsSuccess == false
                ? OperationResult<IEnumerable<Aircraft>>.Error(bdResult.Errors)
                : OperationResult<IEnumerable<Aircraft>>.Success(bdResult.Data);
        }

        /// <summary>
        ///     Borra datos, inserta los nuevos registros
        /// </summary>
        /// <param name="aircrafts"></param>
        /// <returns></returns>
        public async Task<OperationResult<bool>> SaveAircraftsAsync(IEnumerable<Aircraft> aircrafts)
        {
            // Deletion comes first so that the saved set holds only the given aircraft; if it
            // fails, nothing is inserted and the delete errors are returned.
            var resultToErase = await DeleteAllAsync();
            if (!resultToErase.IsSuccess) return OperationResult<bool>.Error(resultToErase.Errors);

            var insertUpdateEmployeeResult = await InsertOrUpdateAllAsync(aircrafts);
            if (!insertUpdateEmployeeResult.IsSuccess)
                return OperationResult<bool>.Error(insertUpdateEmployeeResult.Errors);

            // The insert call can succeed as a whole while single items fail. HasErrors catches
            // that case, and the per-item result is attached to the error below so callers can
            // inspect it.
            if (!insertUpdateEmployeeResult.Data.HasErrors) return OperationResult<bool>.Success(true);

            return OperationResult<bool>.Error
            (
                new ErrorResult
                (
                    "An error has been detected when inserting or updating the collection, please check the AdditionalData property that contains the result of the operations of each element of the collection",
                    1,
                    null,
                    insertUpdateEmployeeResult.Data
                )
            );
        }
    }
}
