/*
 * Sends a single improvement-check evaluation through the repository and returns its result
 * unchanged.
 */
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.CabinCrewImprovementCheck.Services;
using WelsaLin.Domain.CabinCrewImprovementCheck.ValueObject;

namespace WelsaLin.UseCases.CabinCrewImprovementCheck
{
    public class SendCcicEvaluationsApplicationService
    {
        private readonly ICabinCrewImprovementCheckRepository _repository;

        public SendCcicEvaluationsApplicationService(ICabinCrewImprovementCheckRepository repository)
        {
            _repository = repository;
        }

        public async Task<OperationResult<CabinCrewImprovementCheckEvaluation>> ExecuteAsync(CabinCrewImprovementCheckEvaluation evaluation)
        {
            // A failed send is not stored locally here; the caller gets the repository's error
            // result directly.
            return await _repository.SendEvaluationAsync(evaluation);
        }
    }
}
