/*
 * Reads one day of the calendar from local storage. ExecuteAsync passes the given date to the
 * repository's GetDayFromLocal and returns its result, with no API call and no user lookup, unlike
 * the API-backed day service.
 */
using System;
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.Calendar.Services;
using WelsaLin.Domain.Calendar.ValueObject.Base;

namespace WelsaLin.UseCases.Calendar
{
    public class GetCalendarDayFromLocalApplicationService
    {
        private readonly ICalendarRepository _repository;

        public GetCalendarDayFromLocalApplicationService(ICalendarRepository repository)
        {
            _repository = repository;
        }

        public async Task<OperationResult<WelsaLin.Domain.Calendar.ValueObject.Base.Calendar>> ExecuteAsync(DateTime dateTime)
        {
            return await _repository.GetDayFromLocal(dateTime);
        }
    }
}
