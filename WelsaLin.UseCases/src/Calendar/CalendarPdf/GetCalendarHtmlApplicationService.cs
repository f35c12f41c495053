/*
 * Fetches a crew member's calendar for a date range as a CalendarHtml value. ExecuteAsync hands
 * the crew id and the begin and end dates to the calendar repository and returns its
 * OperationResult as it comes, with no checks of its own.
 */
using System;
using System.Threading.Tasks;
using WelsaLin.Domain.Calendar.Services;
using WelsaLin.Domain.Calendar.ValueObject;
using WelsaLin.CrossCutting.ComponentModel;

namespace WelsaLin.UseCases.Calendar.CalendarPdf
{
    public class GetCalendarHtmlApplicationService
    {
        private readonly ICalendarRepository _calendarRepository;

        public GetCalendarHtmlApplicationService(ICalendarRepository calendarRepository)
        {
            _calendarRepository = calendarRepository;
        }

        public async Task<OperationResult<CalendarHtml>> ExecuteAsync(int crewId, DateTime begin,
            DateTime end)
        {
            return await _calendarRepository.GetCalendarHtmlAsync(crewId, begin, end);
        }
    }
}
