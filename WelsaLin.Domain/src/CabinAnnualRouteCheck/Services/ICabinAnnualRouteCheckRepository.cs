/*
 * Declares async handling of CabinAnnualRouteCheckEvaluation values: a send method, plus local
 * list, save and delete methods, each answering through OperationResult.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject;

namespace WelsaLin.Domain.CabinAnnualRouteCheck.Services
{
    public interface ICabinAnnualRouteCheckRepository
    {
        /// <summary>
        /// Yields the evaluation type rather than a bool, so callers get an evaluation object back
        /// inside the result.
        /// </summary>
        Task<OperationResult<CabinAnnualRouteCheckEvaluation>> SendEvaluationAsync(CabinAnnualRouteCheckEvaluation cabinAnnualRouteCheckEvaluation);

        Task<OperationResult<IEnumerable<CabinAnnualRouteCheckEvaluation>>> GetAllFromLocalAsync();
        Task<OperationResult<bool>> DeleteFromLocalAsync(CabinAnnualRouteCheckEvaluation evaluation);
        Task<OperationResult<bool>> SaveInLocalAsync(CabinAnnualRouteCheckEvaluation evaluation);
    }
}
