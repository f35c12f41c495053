/*
 * Stores an improvement-check evaluation locally and turns the repository's result into a bool
 * result.
 */
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.CabinCrewImprovementCheck.Services;
using WelsaLin.Domain.CabinCrewImprovementCheck.ValueObject;

namespace WelsaLin.UseCases.CabinCrewImprovementCheck
{
    public class SaveEvaluationLocalApplicationService
    {
        private readonly ICabinCrewImprovementCheckRepository _ccicRepository;

        public SaveEvaluationLocalApplicationService(ICabinCrewImprovementCheckRepository ccicRepository)
        {
            _ccicRepository = ccicRepository;
        }

        public async Task<OperationResult<bool>> ExecuteAsync(CabinCrewImprovementCheckEvaluation evaluation)
        {
            var saveEvaluationResult = await _ccicRepository.SaveInLocalAsync(evaluation);

            // The saved data is not passed on. Success always carries true, and a failure carries
            // the repository's errors, so Success(false) is never produced.
            return saveEvaluationResult.IsSuccess
                ? OperationResult<bool>.Success(true)
                : OperationResult<bool>.Error(saveEvaluationResult.Errors);
        }
    }
}
