/*
 * Keeps the cabin crew improvement check section catalogue in step with the notify API. Sections
 * are fetched through the injected caller, and the local SQLite copy is replaced by clearing it
 * and then writing the new list with its children.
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
    public class CabinCrewImprovementCheckSectionRepository : SqLiteRepository<SectionCcic>, ICabinCrewImprovementCheckSectionRepository
    {
        readonly IApiCaller _caller;
        readonly INotifyApiHandler _api;

        public CabinCrewImprovementCheckSectionRepository(INotifyApiHandler api, IApiCaller caller)
        {
            _api = api;
            _caller = caller;
        }
        /// <summary>
        /// The handler's result is returned as the caller produces it, with no ToEntity conversion
        /// step, unlike the route check section repository.
        /// </summary>
        public async Task<OperationResult<IEnumerable<SectionCcic>>> GetFromApiAsync()
        {
            return await _caller.ExecuteAsync(async token =>
            {
                return await _api.GetCabinCrewImprovementCheckSectionsAsync(token);
            });
        }

        public async Task<OperationResult<IEnumerable<SectionCcic>>> GetFromLocalAsync()
        {
            return await GetAllWithChildrenAsync();
        }

        public async Task<OperationResult<bool>> ResetLocalAsync(IEnumerable<SectionCcic> sections)
        {
            // Delete runs first so the table ends up holding only the given sections; a failed
            // delete stops here and its result is returned unchanged.
            var resultOfDelete = await DeleteAllAsync();
            if (!resultOfDelete.IsSuccess)
            {
                return resultOfDelete;
            }

            var resultOfInsert = await InsertOrUpdateAllWithChildrenAsync(sections);
            return resultOfInsert.IsSuccess ? OperationResult<bool>.Success(true) : OperationResult<bool>.Error(resultOfInsert.Errors);
        }
}
}
