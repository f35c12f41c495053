/*
 * Reads rank types from local storage only. ExecuteAsync returns the repository's
 * GetRankTypesFromLocalAsync result unchanged, and the _rankTypesResult field holds the injected
 * repository.
 */
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.Common.Services;
using WelsaLin.Domain.Common.ValueObject;

namespace WelsaLin.UseCases.Common.Ranks
{
    public class GetRankTypesFromLocalApplicationService
    {
        private readonly IRankTypesRepository _rankTypesResult;

        public GetRankTypesFromLocalApplicationService(IRankTypesRepository rankTypesRepository)
        {
            _rankTypesResult = rankTypesRepository;
        }

        public async Task<OperationResult<RankTypes>> ExecuteAsync()
        {
            return await _rankTypesResult.GetRankTypesFromLocalAsync();
        }
    }
}
