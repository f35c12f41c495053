/*
 * Declares two async getters for RankTypes and a save taking that type, each answering through
 * OperationResult.
 */
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.Common.ValueObject;

namespace WelsaLin.Domain.Common.Services
{
    public interface IRankTypesRepository
    {
        Task<OperationResult<RankTypes>> GetRankTypesFromApiAsync();

        Task<OperationResult<RankTypes>> GetRankTypesFromLocalAsync();

        Task<OperationResult<bool>> SaveRankTypesInLocalAsync(RankTypes ranks);
    }
}
