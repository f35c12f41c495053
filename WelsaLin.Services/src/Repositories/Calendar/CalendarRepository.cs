/*
 * Serves crew rosters from the notify API and keeps one roster in a local SQLite store. API calls
 * run through the injected caller, which provides the token. Cabin and technical rosters are
 * requested with the same crew id and date range and mapped to the local Calendar entity, while
 * the HTML view is returned unmapped. SaveInLocal clears the table before writing, so the local
 * readers work on the first stored row and fall back to the entity's Empty value when none exists.
 */
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.Calendar.Services;
using WelsaLin.Domain.Calendar.ValueObject.Base;
using CalendarEntity = WelsaLin.Domain.Calendar.ValueObject.Base.Calendar;
using WelsaLin.Services.Repositories.Base;
using System;
using System.Threading.Tasks;
using System.Linq;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Notify.Api.Contracts;
using Gardaria.Employee.Notify.Api.Entities.Response.Calendar;
using WelsaLin.Domain.Calendar.ValueObject;

namespace WelsaLin.Services.Repositories.Calendar
{
    public class CalendarRepository : SqLiteRepository<CalendarEntity>, ICalendarRepository
    {
        readonly IApiCaller _caller;
        readonly INotifyApiHandler _api;

        public CalendarRepository(INotifyApiHandler api, IApiCaller caller)
        {
            _api = api;
            _caller = caller;
        }

        /// <summary>
        /// The HTML calendar is returned exactly as the caller produces it, whether it succeeds or
        /// fails.
        /// </summary>
        public async Task<OperationResult<CalendarHtml>> GetCalendarHtmlAsync(int crewId, DateTime begin, DateTime end)
        {
            var response = await _caller.ExecuteAsync(async token =>
            {
                return await _api.GetCalendarHtmlAsync(token, crewId, begin, end);
            });

            return response;
        }

        public async Task<OperationResult<CalendarEntity>> GetCabinCalendarApiAsync(int crewId, DateTime begin, DateTime end)
        {
            var response = await _caller.ExecuteAsync(async token =>
            {
                return await _api.GetCalendarCabinAsync(new Gardaria.Employee.Notify.Api.Entities.Request.CalendarRequest
                {
                    CrewId = crewId,
                    BeginDate = begin,
                    EndDate = end,
                }, token);
            });

            // ToEntity is applied only on success, so a failed call never reads response.Data.
            return response.IsSuccess 
                ? OperationResult<CalendarEntity>.Success(response.Data.ToEntity()) 
                : OperationResult<CalendarEntity>.Error(response.Errors);
        }

        /// <summary>
        /// Identical to the cabin request apart from the technical endpoint, and the result is
        /// mapped the same way.
        /// </summary>
        public async Task<OperationResult<CalendarEntity>> GetTechnicalCalendarApiAsync(int crewId, DateTime begin, DateTime end)
        {
            var response = await _caller.ExecuteAsync(async token =>
            {
                return await _api.GetCalendarTechnicalAsync(new Gardaria.Employee.Notify.Api.Entities.Request.CalendarRequest
                {
                    CrewId = crewId,
                    BeginDate = begin,
                    EndDate = end,
                }, token);
            });

            return response.IsSuccess
                ? OperationResult<CalendarEntity>.Success(response.Data.ToEntity())
                : OperationResult<CalendarEntity>.Error(response.Errors);
        }

        public async Task<OperationResult<bool>> SaveInLocal(CalendarEntity calendar)
        {
            // Clearing every stored calendar first keeps at most one row, which GetFromLocal and
            // GetDayFromLocal rely on when they take the first. If the delete succeeds but the
            // insert fails, the old roster is gone and this method does not restore it.
            var resultDelete = await DeleteAllAsync();
            if (!resultDelete.IsSuccess)
            {
                return OperationResult<bool>.Error(resultDelete.Errors);
            }
            var resultInsert = await InsertOrUpdateWithChildrenAsync(calendar);
            if (!resultInsert.IsSuccess)
            {
                return OperationResult<bool>.Error(resultInsert.Errors);
            }
            return OperationResult<bool>.Success(true);
        }

        public async Task<OperationResult<CalendarEntity>> GetFromLocal()
        {
            var resultGet = await GetAllWithChildrenAsync();
            // An empty table still yields success, with the entity's Empty value instead of null.
            return resultGet.IsSuccess 
                ? OperationResult<CalendarEntity>.Success(resultGet.Data.FirstOrDefault() ?? CalendarEntity.Empty) 
                : OperationResult<CalendarEntity>.Error(resultGet.Errors);
        }

        public async Task<OperationResult<CalendarEntity>> GetDayFromLocal(DateTime dateTime)
        {
            var result = await GetAllWithChildrenAsync();
            if (!result.IsSuccess)
            {
                return OperationResult<CalendarEntity>.Error(result.Errors);
            }
            var calendarFromRepo = result.Data;

            // Only the first stored roster is searched, and days match on their full calendar date.
            // With no stored roster, Days ends up null rather than empty.
            var calendarDays = calendarFromRepo.Select(x => x.Days.Where(y => y.Day.Date == dateTime.Date)).FirstOrDefault();

            // A new calendar is built rather than returning the stored one; for a requested day
            // with no entry, Days is an empty sequence and the call still succeeds.
            var calendar = new CalendarEntity
            {
                LastUpdateUtc = (calendarFromRepo.FirstOrDefault() ?? CalendarEntity.Empty).LastUpdateUtc,
                Days = calendarDays
            };

            return OperationResult<CalendarEntity>.Success(calendar);
        }

        public async Task<OperationResult<bool>> UpdateLocal(CalendarEntity calendar)
        {
            // Updates the stored row and its children in place, without the delete-all step that
            // SaveInLocal performs.
            var result = await UpdateWithChildrenAsync(calendar);
            return result.IsSuccess ? OperationResult<bool>.Success(true) : OperationResult<bool>.Error(result.Errors);
        }
    }
}
