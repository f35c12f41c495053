/*
 * Declares async handling of CabinCrewImprovementCheckEvaluation values: a send method, plus local
 * list, save and delete methods, each answering through OperationResult.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.CabinCrewImprovementCheck.ValueObject;

namespace WelsaLin.Domain.CabinCrewImprovementCheck.Services
{
    public interface ICabinCrewImprovementCheckRepository
    {
        /// <summary>
        /// Yields the evaluation type rather than a bool, so callers get an evaluation object back
        /// inside the result.
        /// </summary>
        Task<OperationResult<CabinCrewImprovementCheckEvaluation>> SendEvaluationAsync(CabinCrewImprovementCheckEvaluation evaluation);

        Task<OperationResult<IEnumerable<CabinCrewImprovementCheckEvaluation>>> GetAllFromLocalAsync();
        Task<OperationResult<bool>> DeleteFromLocalAsync(CabinCrewImprovementCheckEvaluation evaluation);
        Task<OperationResult<bool>> SaveInLocalAsync(CabinCrewImprovementCheckEvaluation evaluation);
    }
}
