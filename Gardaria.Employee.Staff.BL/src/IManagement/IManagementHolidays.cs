/*
 * Declares the asynchronous holiday-request operations: saving requests, paged task and per-user
 * lists, status changes, user info and summaries, lookup by Guid, month views, festive calendars
 * and operations deputies. Every member returns a Task, and none takes a cancellation token.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Api.Entities.Response;
using Gardaria.Employee.Staff.Entities.DataModel.Holidays;
using Gardaria.Employee.Staff.Holidays.Entities.Request;
using Gardaria.Employee.Staff.Holidays.Entities.Response;

namespace Gardaria.Employee.Staff.BL.IManagement
{
    public interface IManagementHolidays
    {
        Task SaveHoliday(HolidayInformationRequest request);
        /// <summary>
        /// This method and GetAllHolidaysByUser return ResponsePaginated pages, while
        /// GetAllHolidays returns a plain sequence.
        /// </summary>
        Task<ResponsePaginated<ResponseHolidaysDto>> GetHolidayTasks(HolidaysFilterRequest holidaysRequest);
        Task<ResponsePaginated<ResponseHolidaysDto>> GetAllHolidaysByUser(BaseHolidaysFilterRequest holidaysRequest);
        Task ChangeStatusRequest(ChangeStatusRequest changeStatusRequest);
        Task<HolidaysUserInfo> GetUserInfo(string onBehalfOf);
        Task<HolidaysSummaryDto> GetUserHolidaysSummary();
        Task<IEnumerable<Holiday>> GetAllHolidays();
        Task<Holiday> GetRequestById(Guid guid);
        Task<ResponseFestiveCalendarDto[]> GetFestiveCalendarFromCurrentYear();
        Task<ResponseHolidaysByMonthDto> GetAllHolidaysByMonth(int year, int month);
        /// <summary>
        /// The first available day comes back as a string rather than a DateTime.
        /// </summary>
        Task<string> GetFirstAvailableDay();
        Task<ResponseFestiveCalendarDto[]> GetAllFestiveCalendar();
        Task<IEnumerable<OperationsDeputyBackupsDto>> GetAllOperationsDeputy();

    }
}
