/*
 * Sends one annual route check evaluation through the repository and returns the repository's
 * result unchanged.
 */
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.CabinAnnualRouteCheck.Services;
using WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject;

namespace WelsaLin.UseCases.CabinAnnualRouteCheck
{
    public class SendCarckEvaluationsApplicationService
    {
        private readonly ICabinAnnualRouteCheckRepository _repository;

        public SendCarckEvaluationsApplicationService(ICabinAnnualRouteCheckRepository repository)
        {
            _repository = repository;
        }

        public async Task<OperationResult<CabinAnnualRouteCheckEvaluation>> ExecuteAsync(CabinAnnualRouteCheckEvaluation cabinAnnualRouteCheckEvaluation)
        {
            // Nothing is saved locally here, so a failed send leaves storage untouched and the
            // caller must handle the error.
            return await _repository.SendEvaluationAsync(cabinAnnualRouteCheckEvaluation);
        }
    }
}
