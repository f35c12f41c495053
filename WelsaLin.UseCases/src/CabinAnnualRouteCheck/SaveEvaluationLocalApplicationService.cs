/*
 * Stores an annual route check evaluation locally and reduces the repository's result to a bool
 * result.
 */
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.CabinAnnualRouteCheck.Services;
using WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject;

namespace WelsaLin.UseCases.CabinAnnualRouteCheck
{
    public class SaveEvaluationLocalApplicationService
    {
        private readonly ICabinAnnualRouteCheckRepository _carckRepository;

        public SaveEvaluationLocalApplicationService(ICabinAnnualRouteCheckRepository carckRepository)
        {
            _carckRepository = carckRepository;
        }

        public async Task<OperationResult<bool>> ExecuteAsync(CabinAnnualRouteCheckEvaluation cabinAnnualRouteCheckEvaluation)
        {
            var saveEvaluationResult = await _carckRepository.SaveInLocalAsync(cabinAnnualRouteCheckEvaluation);

            // The repository's data is discarded. Callers get Success(true) when the save worked,
            // otherwise an error with the repository's errors, and never Success(false).
            return saveEvaluationResult.IsSuccess
                ? OperationResult<bool>.Success(true)
                : OperationResult<bool>.Error(saveEvaluationResult.Errors);
        }
    }
}
