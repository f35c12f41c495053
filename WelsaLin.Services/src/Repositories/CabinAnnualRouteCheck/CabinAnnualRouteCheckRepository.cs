/*
 * Moves cabin annual route check evaluations between the remote notify API and a local SQLite
 * table. Sending runs the API handler inside the injected caller, which hands the lambda a token.
 * The local methods call the inherited base operations that read, delete or upsert an evaluation
 * with its child records, then reshape their results and carry errors through untouched. No state
 * is kept beyond the two injected services.
 */
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.CabinAnnualRouteCheck.Services;
using WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject;
using WelsaLin.Services.Repositories.Base;
using System;
using System.Threading.Tasks;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Notify.Api.Contracts;
using System.Collections.Generic;

namespace WelsaLin.Services.Repositories.CabinAnnualRouteCheck
{
    public class CabinAnnualRouteCheckRepository : SqLiteRepository<CabinAnnualRouteCheckEvaluation>, ICabinAnnualRouteCheckRepository
    {
        readonly IApiCaller _caller;
        readonly INotifyApiHandler _api;

        public CabinAnnualRouteCheckRepository(INotifyApiHandler api, IApiCaller caller)
        {
            _api = api;
            _caller = caller;
        }

        /// <summary>
        /// The caller's result, success or error, is returned as produced with no mapping, and the
        /// local copy is neither saved nor removed here.
        /// </summary>
        public async Task<OperationResult<CabinAnnualRouteCheckEvaluation>> SendEvaluationAsync(CabinAnnualRouteCheckEvaluation cabinAnnualRouteCheckEvaluation)
        {
            var response = await _caller.ExecuteAsync(async token =>
            {
                return await _api.SendCabinAnnualRouteCheckEvaluationAsync(token, cabinAnnualRouteCheckEvaluation);
            });
            return response;
        }

        public async Task<OperationResult<IEnumerable<CabinAnnualRouteCheckEvaluation>>> GetAllFromLocalAsync()
        {
            var operation = await GetAllWithChildrenAsync();

            // Success re-wraps the loaded list in the interface's result type; on failure only the
            // errors are carried over.
            return operation.IsSuccess
                ? OperationResult<IEnumerable<CabinAnnualRouteCheckEvaluation>>.Success(operation.Data)
                : OperationResult<IEnumerable<CabinAnnualRouteCheckEvaluation>>.Error(operation.Errors);
        }

        public async Task<OperationResult<bool>> DeleteFromLocalAsync(CabinAnnualRouteCheckEvaluation evaluation)
        {
            var response = await DeleteAsync(evaluation);

            return response.IsSuccess
                ? OperationResult<bool>.Success(true)
                : OperationResult<bool>.Error(response.Errors);
        }

        public async Task<OperationResult<bool>> SaveInLocalAsync(CabinAnnualRouteCheckEvaluation evaluation)
        {
            // Children are written along with the evaluation, matching GetAllFromLocalAsync, which
            // reads them back with their children.
            var response = await InsertOrUpdateWithChildrenAsync(evaluation);
            return response.IsSuccess
                ? OperationResult<bool>.Success(true)
                : OperationResult<bool>.Error(response.Errors);
        }
    }
}
