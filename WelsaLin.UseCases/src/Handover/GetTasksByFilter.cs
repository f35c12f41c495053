/*
 * Builds a task filter from crew ids, statuses, categories, flight numbers and a date range, then
 * asks the handover repository for matching tasks. Statuses are passed as their integer values.
 * Categories are translated through the repository's category list, which maps each enum's
 * description to a category id. If fetching that list fails, its errors are returned and no task
 * query runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.CrossCutting.Extensions;
using WelsaLin.Domain.Handover;
using WelsaLin.Domain.Handover.Enum;
using WelsaLin.Domain.Handover.ValueObject;
using Category = WelsaLin.Domain.Handover.Enum.Category;

namespace WelsaLin.UseCases.Handover
{
    public class GetTasksByFilter
    {
        readonly IHandoverRepository _handoverRepository;
        
        public GetTasksByFilter(IHandoverRepository handoverRepository)
        {
            _handoverRepository = handoverRepository;
        }
        
        public async Task<OperationResult<IEnumerable<WelsaLin.Domain.Handover.ValueObject.Handover>>> ExecuteAsync(IEnumerable<int> crewId, IEnumerable<Status> status = null,
            IEnumerable<Category> categories = null, IEnumerable<string> flightNumbers = null, DateTime? beginDate = null, DateTime? endDate = null)
        {
            var filter = new Filter
            {
                CrewIdList = crewId,
                StatusList = status == null ? null : status.Cast<int>(),
                FlightNumberList = flightNumbers,
                BeginDate = beginDate,
                EndDate = endDate
            };

            var getCategories = await _handoverRepository.GetCategories();

            if (!getCategories.IsSuccess)
            {
                return OperationResult<IEnumerable<WelsaLin.Domain.Handover.ValueObject.Handover>>.Error(getCategories.Errors);
            }

            // ToDictionary throws if two fetched categories share the same Code.
            var safeCategories = getCategories.Data.ToDictionary(c => c.Code, c => c.Id);
            
            // Categories whose description has no matching code are dropped. Passing only unknown
            // categories gives an empty list, while a null argument leaves CategoriesList null.
            filter.CategoriesList = categories?.Where(category => safeCategories.ContainsKey(category.GetDescription()))
                                              .Select(category => safeCategories[category.GetDescription()])
                                              .ToList();

            return await _handoverRepository.GetTasksByFilter(filter);
        }
    }
}
