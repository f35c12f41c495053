/*
 * Moves cabin crew improvement check evaluations between the remote notify API and a local SQLite
 * table, in the same shape as the route check repository. Sending wraps the handler call in the
 * injected caller, which supplies the token. Local reads, deletes and upserts delegate to the
 * inherited base methods with child records included, mapping success to data or true and passing
 * errors along unchanged.
 */
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.CabinCrewImprovementCheck.Services;
using WelsaLin.Domain.CabinCrewImprovementCheck.ValueObject;
using WelsaLin.Services.Repositories.Base;
using System;
using System.Threading.Tasks;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Notify.Api.Contracts;
using System.Collections.Generic;

namespace WelsaLin.Services.Repositories.CabinCrewImprovementCheck
{
    public class CabinCrewImprovementCheckRepository : SqLiteRepository<CabinCrewImprovementCheckEvaluation>, ICabinCrewImprovementCheckRepository
    {
        readonly IApiCaller _caller;
        readonly INotifyApiHandler _api;

        public CabinCrewImprovementCheckRepository(INotifyApiHandler api, IApiCaller caller)
        {
            _api = api;
            _caller = caller;
        }

        /// <summary>
        /// Whatever result the caller returns is handed back directly, so a failed send surfaces
        /// the caller's errors and leaves the local copy as it was.
        /// </summary>
        public async Task<OperationResult<CabinCrewImprovementCheckEvaluation>> SendEvaluationAsync(CabinCrewImprovementCheckEvaluation evaluation)
        {
            var response = await _caller.ExecuteAsync(async token =>
            {
                return await _api.SendCabinCrewImprovementCheckEvaluationAsync(token, evaluation);
            });
            return response;
        }

        public async Task<OperationResult<IEnumerable<CabinCrewImprovementCheckEvaluation>>> GetAllFromLocalAsync()
        {
            var response = await GetAllWithChildrenAsync();
            return response.IsSuccess
                ? OperationResult<IEnumerable<CabinCrewImprovementCheckEvaluation>>.Success(response.Data)
                : OperationResult<IEnumerable<CabinCrewImprovementCheckEvaluation>>.Error(response.Errors);
        }

        /// <summary>
        /// Only the evaluation itself is passed to DeleteAsync; unlike saving and loading, no
        /// child-aware variant is used here.
        /// </summary>
        public async Task<OperationResult<bool>> DeleteFromLocalAsync(CabinCrewImprovementCheckEvaluation evaluation)
        {
            var response = await DeleteAsync(evaluation);

            return response.IsSuccess
                ? OperationResult<bool>.Success(true)
                : OperationResult<bool>.Error(response.Errors);
        }

        /// <summary>
        /// Insert-or-update means saving an evaluation that is already stored updates it, without
        /// needing a separate existence check.
        /// </summary>
        public async Task<OperationResult<bool>> SaveInLocalAsync(CabinCrewImprovementCheckEvaluation evaluation)
        {
            var response = await InsertOrUpdateWithChildrenAsync(evaluation);
            return response.IsSuccess
                ? OperationResult<bool>.Success(true)
                : OperationResult<bool>.Error(response.Errors);
        }
    }
}
