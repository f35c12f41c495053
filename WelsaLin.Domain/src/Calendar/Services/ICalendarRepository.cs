/*
 * Declares async calendar access for a crew member over a begin–end range, yielding HTML or
 * Calendar values, plus whole-calendar and single-day local reads, save and update.
 */
using System;
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.Calendar.ValueObject;
using WelsaLin.Domain.Calendar.ValueObject.Base;

namespace WelsaLin.Domain.Calendar.Services
{
    public interface ICalendarRepository
    {
        Task<OperationResult<CalendarHtml>> GetCalendarHtmlAsync(int crewId, DateTime begin, DateTime end);

        /// <summary>
        /// Inside this namespace a bare Calendar would bind to the WelsaLin.Domain.Calendar
        /// namespace, so the type is written as ValueObject.Base.Calendar.
        /// </summary>
        Task<OperationResult<ValueObject.Base.Calendar>> GetTechnicalCalendarApiAsync(int crewId, DateTime begin, DateTime end);

        Task<OperationResult<ValueObject.Base.Calendar>> GetFromLocal();

        Task<OperationResult<ValueObject.Base.Calendar>> GetDayFromLocal(DateTime dateTime);

        Task<OperationResult<ValueObject.Base.Calendar>> GetCabinCalendarApiAsync(int crewId, DateTime begin, DateTime end);

        Task<OperationResult<bool>> SaveInLocal(ValueObject.Base.Calendar calendar);

        Task<OperationResult<bool>> UpdateLocal(ValueObject.Base.Calendar calendar);
    }
}
