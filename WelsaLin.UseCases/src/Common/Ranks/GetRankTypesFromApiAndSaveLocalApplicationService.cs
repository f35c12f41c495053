/*
 * Refreshes rank types from the remote API and saves them locally. A failed fetch still leads to a
 * save, of RankTypes.Empty. The caller gets the save errors if saving fails, and otherwise the
 * fetch result, which may still carry the fetch failure.
 */
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.Common.Services;
using WelsaLin.Domain.Common.ValueObject;

namespace WelsaLin.UseCases.Common.Ranks
{
    public class GetRankTypesFromApiAndSaveLocalApplicationService
    {
        private readonly IRankTypesRepository _rankTypesRepository;

        public GetRankTypesFromApiAndSaveLocalApplicationService(IRankTypesRepository rankTypesRepository)
        {
            _rankTypesRepository = rankTypesRepository;
        }

        public async Task<OperationResult<RankTypes>> ExecuteAsync()
        {
            var rankTypesResult = await _rankTypesRepository.GetRankTypesFromApiAsync();
            if (!rankTypesResult.IsSuccess)
            {
                // This empty value is what the save below stores after a failed fetch.
                rankTypesResult.Data = RankTypes.Empty;
            }

            var saveLocalResult =
                await _rankTypesRepository.SaveRankTypesInLocalAsync(rankTypesResult.Data);
            return !saveLocalResult.IsSuccess ? OperationResult<RankTypes>.Error(saveLocalResult.Errors) : rankTypesResult;
        }
    }
}
