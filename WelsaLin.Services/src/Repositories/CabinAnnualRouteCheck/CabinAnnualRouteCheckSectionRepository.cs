/*
 * Keeps the cabin annual route check section catalogue. Sections from the API are converted to
 * local Section entities, and the local SQLite copy is replaced wholesale rather than merged.
 * ResetLocalAsync clears the table and then writes the supplied sections with their children,
 * which GetFromLocalAsync later reads back.
 */
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.CabinAnnualRouteCheck.Services;
using WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject;
using WelsaLin.Services.Repositories.Base;
using Gardaria.Employee.Notify.Api.Entities.Response.CabinAnualRouteCheck;
using System;
using System.Threading.Tasks;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Notify.Api.Contracts;
using System.Collections.Generic;

namespace WelsaLin.Services.Repositories.CabinAnnualRouteCheck
{
    public class CabinAnnualRouteCheckSectionRepository : SqLiteRepository<Section>, ICabinAnnualRouteCheckSectionRepository
    {
        readonly IApiCaller _caller;
        readonly INotifyApiHandler _api;

        public CabinAnnualRouteCheckSectionRepository(INotifyApiHandler api, IApiCaller caller)
        {
            _api = api;
            _caller = caller;
        }
        public async Task<OperationResult<IEnumerable<Section>>> GetFromApiAsync()
        {
            var response = await _caller.ExecuteAsync(async token =>
            {
                return await _api.GetCabinAnnualRouteCheckSectionsAsync(token);
            });

            // ToEntity runs only on success; on failure response.Data is never touched and only
            // the errors are passed on.
            return response.IsSuccess 
                ? OperationResult<IEnumerable<Section>>.Success(response.Data.ToEntity()) 
                : OperationResult<IEnumerable<Section>>.Error(response.Errors);
        }

        public async Task<OperationResult<IEnumerable<Section>>> GetFromLocalAsync()
        {
            return await GetAllWithChildrenAsync();
        }

        public async Task<OperationResult<bool>> ResetLocalAsync(IEnumerable<Section> sections)
        {
            // Clearing first means sections missing from the new list do not linger; if the delete
            // fails, nothing is inserted and the delete's own result is returned.
            var resultOfDelete = await DeleteAllAsync();
            if (!resultOfDelete.IsSuccess)
            {
                return resultOfDelete;
            }

            // A failed insert returns its errors, while the delete that already ran stays in
            // effect in this method.
            var resultOfInsert = await InsertOrUpdateAllWithChildrenAsync(sections);
            return resultOfInsert.IsSuccess ? OperationResult<bool>.Success(true) : OperationResult<bool>.Error(resultOfInsert.Errors);
        }
}
}
