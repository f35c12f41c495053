/*
 * Fetches rank types from the remote API or from local SQLite storage, and replaces the stored
 * copy when saving. The API path runs through _caller.ExecuteAsync and converts the response with
 * ToEntity. The local path reads all records and keeps only the first. Each method turns a failed
 * underlying result into an OperationResult error that carries the same Errors.
 */
using System.Linq;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Notify.Api.Contracts;
using WelsaLin.Domain.Common.Services;
using WelsaLin.Services.Repositories.Base;
using System.Threading.Tasks;
using Gardaria.Employee.Notify.Api.Entities.Response;
using WelsaLin.Domain.Common.ValueObject;
using WelsaLin.CrossCutting.ComponentModel;
using Gardaria.Employee.Notify.Api.Entities.Response.Handover;

namespace WelsaLin.Services.Repositories.Common.Ranks
{
    public class RankTypesRepository : SqLiteRepository<RankTypes>, IRankTypesRepository
    {
        private readonly IApiCaller _caller;
        private readonly INotifyApiHandler _api;

        public RankTypesRepository(INotifyApiHandler api, IApiCaller caller)
        {
            _api = api;
            _caller = caller;
        }

        /// <summary>
        /// _caller.ExecuteAsync supplies the token string that is passed to GetRankTypesAsync, and
        /// only a successful response reaches ToEntity.
        /// </summary>
        public async Task<OperationResult<RankTypes>> GetRankTypesFromApiAsync()
        {
            var result = await _caller.ExecuteAsync(async (string token) =>
            {
                return await _api.GetRankTypesAsync(token);
            });
            if(!result.IsSuccess)
            {
                return OperationResult<RankTypes>.Error(result.Errors);
            }
            return OperationResult<RankTypes>.Success(result.Data.ToEntity());
        }

        public async Task<OperationResult<RankTypes>> GetRankTypesFromLocalAsync()
        {
            var result = await GetAllWithChildrenAsync();
            if (!result.IsSuccess)
            {
                return OperationResult<RankTypes>.Error(result.Errors);
            }
            // Only the first stored record is used, and an empty table yields RankTypes.Empty as a
            // success, so a successful result never carries null here.
            var rankTypes = result.Data.FirstOrDefault();
            return OperationResult<RankTypes>.Success(rankTypes ?? RankTypes.Empty);
        }

        /// <summary>
        /// The table is cleared before the insert so that it ends up holding only the record being
        /// saved, and if the delete fails nothing is written and the delete errors are returned.
        /// </summary>
        public async Task<OperationResult<bool>> SaveRankTypesInLocalAsync(RankTypes ranks)
        {
            // DELETE EXISTING ITEMS
            var deleteResult = await DeleteAllAsync();
            if (!deleteResult.IsSuccess)
            {
                return OperationResult<bool>.Error(deleteResult.Errors);
            }

            // The write goes through InsertOrUpdateWithChildrenAsync, which is the counterpart of
            // the GetAllWithChildrenAsync read in GetRankTypesFromLocalAsync.
            var insertResult = await InsertOrUpdateWithChildrenAsync(ranks);
            if (!insertResult.IsSuccess)
            {
                return OperationResult<bool>.Error(insertResult.Errors);
            }
            return OperationResult<bool>.Success(true);
        }
    }
}
