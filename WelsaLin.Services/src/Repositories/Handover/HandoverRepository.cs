/*
 * Calls the remote handover API to send a handover, list categories, and fetch tasks by category
 * id or by filter, and keeps nothing in local storage. Every call runs through
 * _caller.ExecuteAsync, which supplies the token for the matching INotifyApiHandler method.
 * Categories are cached in a static property, so a successful fetch is shared across all instances
 * and later GetCategories calls skip the API.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Notify.Api.Contracts;
using Gardaria.Employee.Notify.Api.Entities.Response.Handover;
using WelsaLin.CrossCutting;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.Handover;
using WelsaLin.Domain.Handover.ValueObject;

namespace WelsaLin.Services.Repositories.Handover
{
    public class HandoverRepository : IHandoverRepository
    {
        private readonly IApiCaller _caller;
        private readonly INotifyApiHandler _api;

        /// <summary>
        /// Static, so this cache is shared by every HandoverRepository instance; it is assigned
        /// only in GetCategories, after a successful API call.
        /// </summary>
        private static IEnumerable<Category> Categories { get; set; }

        public HandoverRepository(INotifyApiHandler api, IApiCaller caller)
        {
            _api = api;
            _caller = caller;
        }

        /// <summary>
        /// Gives true on success and ignores any data in the API result, while a failure passes on
        /// the API errors.
        /// </summary>
        public async Task<OperationResult<bool>> SendHandover(Domain.Handover.ValueObject.Handover handover)
        {
            var result = await _caller.ExecuteAsync(token => _api.SendHandoverAsync(token, handover));
            if (!result.IsSuccess)
            {
                return OperationResult<bool>.Error(result.Errors);
            }
            return OperationResult<bool>.Success(true);
        }

        public async Task<OperationResult<IEnumerable<Category>>> GetCategories()
        {
            // A cache that IsNullOrEmpty reports as empty falls through to the API, so an empty
            // category list from the server is requested again on the next call.
            if(!Categories.IsNullOrEmpty())
            {
                return OperationResult<IEnumerable<Category>>.Success(Categories);
            }
            var result = await _caller.ExecuteAsync(token => _api.GetHandoverCategories(token));
            if (!result.IsSuccess)
            {
                return OperationResult<IEnumerable<Category>>.Error(result.Errors);
            }
            // NOTE: SET THE CATEGORIES TO KEEP AVOIDING CALL THE API
            Categories = result.Data;
            // The first call returns the API result itself, and later calls wrap the cached
            // Categories, so both carry the same data.
            return result;
        }

        /// <summary>
        /// categoryId is passed unchanged to GetHandoverTasksByCategoryId, and a successful
        /// response is mapped into domain Handover values with ToHandoverEntities.
        /// </summary>
        public async Task<OperationResult<IEnumerable<Domain.Handover.ValueObject.Handover>>> GetTasksByCategoryId(short categoryId)
        {
            var result = await _caller.ExecuteAsync(token => _api.GetHandoverTasksByCategoryId(token, categoryId));
            if (!result.IsSuccess)
            {
                return OperationResult<IEnumerable<Domain.Handover.ValueObject.Handover>>.Error(result.Errors);
            }
            return OperationResult<IEnumerable<Domain.Handover.ValueObject.Handover>>.Success(result.Data.ToHandoverEntities());
        }

        /// <summary>
        /// Works the same way as GetTasksByCategoryId, but sends the Filter object through
        /// GetHandoverTasksByFilterId.
        /// </summary>
        public async Task<OperationResult<IEnumerable<Domain.Handover.ValueObject.Handover>>> GetTasksByFilter(Filter filter)
        {
            var result = await _caller.ExecuteAsync(token => _api.GetHandoverTasksByFilterId(token, filter));
            if (!result.IsSuccess)
            {
                return OperationResult<IEnumerable<Domain.Handover.ValueObject.Handover>>.Error(result.Errors);
            }
            return OperationResult<IEnumerable<Domain.Handover.ValueObject.Handover>>.Success(result.Data.ToHandoverEntities());
        }
    }
}
