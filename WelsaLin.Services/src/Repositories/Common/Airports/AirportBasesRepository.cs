/*
 * Stores the single airport-bases record fetched from the notification API in local SQLite and
 * reads it back. The API read and the local read catch exceptions and return them as error
 * results, but the save does not. SaveBasesAsync deletes everything before it writes one
 * AirportBases object with its children, and the local read takes the first stored row.
 */
using System.Linq;
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.Common.Services;
using WelsaLin.Domain.Common.ValueObject;
using WelsaLin.Services.Repositories.Base;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Notify.Api.Contracts;
using Gardaria.Employee.Notify.Api.Entities.Extensions;

namespace WelsaLin.Services.Repositories.Common.Airports
{
    public class AirportBasesRepository : SqLiteRepository<AirportBases>, IAirportBasesRepository
    {
        private readonly IApiCaller _apiCaller;
        private readonly INotifyApiHandler _notifyApi;

        public AirportBasesRepository(IApiCaller apiCaller, INotifyApiHandler notifyApi)
        {
            _apiCaller = apiCaller;
            _notifyApi = notifyApi;
        }

        public async Task<OperationResult<AirportBases>> GetBasesFromApiAsync()
        {
            try
            {
                var result = await _apiCaller.ExecuteAsync(async token => { return await _notifyApi.GetBasesAsync(token); });
                // The API response is converted with ToEntity before it is wrapped; a failed call
                // keeps its own errors.
                return result.IsSuccess 
                    ? OperationResult<AirportBases>.Success(result.Data.ToEntity())
                    : OperationResult<AirportBases>.Error(result.Errors);
            }
            catch (System.Exception ex)
            {
                return OperationResult<AirportBases>.Error(ex);
            }
        }

        public async Task<OperationResult<AirportBases>> GetBasesFromLocalAsync()
        {
            try
            {
                var bdResult = await GetAllWithChildrenAsync();
                return !bdResult.IsSuccess 
                    ? OperationResult<AirportBases>.Error(bdResult.Errors)
                    : OperationResult<AirportBases>.Success(bdResult.Data.FirstOrDefault() ?? AirportBases.Empty);
            }
            catch (System.Exception ex)
            {
                return OperationResult<AirportBases>.Error(ex);
            }
        }

        public async Task<OperationResult<bool>> SaveBasesAsync(AirportBases bases)
        {
            var bdResult = await DeleteAllAsync();
            if (!bdResult.IsSuccess) return OperationResult<bool>.Error(bdResult.Errors);

            // Unlike the collection saves, this writes one object with its children. Success is
            // judged by Data.Result being true rather than by a HasErrors flag, and when it is
            // false the whole Data is attached to the error.
            var basesResult = await InsertOrUpdateWithChildrenAsync(bases);
            if (!basesResult.IsSuccess) return OperationResult<bool>.Error(basesResult.Errors);

            if (basesResult.Data.Result) return OperationResult<bool>.Success(true);

            return OperationResult<bool>.Error
            (
                new ErrorResult
                (
                    "An error has been detected when inserting or updating the collection, please check the AdditionalData property that contains the result of the operations of each element of the collection",
                    1,
                    null,
                    basesResult.Data
                )
            );
        }
    }
}
