/*
 * Declares the asynchronous operations of the holidays web API, each taking the caller's bearer
 * token as its first argument. Methods returning a plain Task send data and give back nothing. The
 * rest return deserialized DTOs, paginated wrappers or arrays.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Api.Entities.Response;
using Gardaria.Employee.Staff.Holidays.Entities.Request;
using Gardaria.Employee.Staff.Holidays.Entities.Response;

namespace Gardaria.Employee.Staff.Holidays.Api.Contracts
{
	public interface IHolidaysApiHandler
	{
		
		Task SaveHoliday(string userToken, HolidayInformationRequest request);
		Task<ResponsePaginated<ResponseHolidaysDto>> GetHolidayTasks(string userToken, HolidaysFilterRequest holidaysRequest);
		Task<ResponsePaginated<ResponseHolidaysDto>> GetAllHolidaysByUser(string userToken, BaseHolidaysFilterRequest holidaysRequest);
		Task ChangeStatusRequest(string userToken, ChangeStatusRequest changeStatusRequest);
		Task<HolidaysSummaryDto> GetUserHolidaysSummary(string userToken);
		/// <summary>
		/// In the shown implementation, onBehalfOf travels as a query parameter and not in the
		/// request body.
		/// </summary>
		Task<ResponseHolidaysUserInfoDto> GetUserInfo(string userToken, string onBehalfOf);
		Task<ResponseHolidaysDto[]> GetAllHolidays(string userToken);
		Task<ResponseHolidaysDto> GetRequestById(string userToken, Guid guid);
		Task<ResponseFestiveCalendarDto[]> GetFestiveCalendarFromCurrentYear(string userToken);
		Task<ResponseHolidaysByMonthDto> GetAllHolidaysByMonth(string userToken, int year, int month);
		/// <summary>
		/// Yields the JSON string value as it comes from the service, with no conversion to another
		/// type.
		/// </summary>
		Task<string> GetFirstAvailableDay(string userToken);
		Task<ResponseFestiveCalendarDto[]> GetAllFestiveCalendar(string userToken);
		Task<IEnumerable<OperationsDeputyBackupsDto>> GetAllOperationsDeputy(string userToken);
	}
}
