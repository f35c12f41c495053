/*
 * Exposes holiday, festive calendar and deputy operations by routing each request through the base
 * class's shared _apiCaller to the _apiHolidays client, which takes the token as its first
 * argument. Single requests, user info and the full holiday list are mapped through the injected
 * converter into data models, while summaries, paginated tasks, monthly views, calendars and the
 * first available day are returned as the API gives them. No method catches exceptions, so API
 * failures reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Api.Entities.Response;
using Gardaria.Employee.Staff.BL.IManagement;
using Gardaria.Employee.Staff.Converter.IDtoConverter;
using Gardaria.Employee.Staff.Entities.Models;
using Gardaria.Employee.Staff.Holidays.Entities.Request;
using Gardaria.Employee.Staff.Holidays.Entities.Response;
using Holiday = Gardaria.Employee.Staff.Entities.DataModel.Holidays.Holiday;
using HolidaysUserInfo = Gardaria.Employee.Staff.Entities.DataModel.Holidays.HolidaysUserInfo;

namespace Gardaria.Employee.Staff.BL.Management
{
	public class ManagementHolidays : ManagementStaffBase, IManagementHolidays
	{
		private readonly IHolidaysConverter _holidaysConverter;

		public ManagementHolidays(IHolidaysConverter holidaysConverter)
		{
			_holidaysConverter = holidaysConverter;
		}

		public async Task<HolidaysSummaryDto> GetUserHolidaysSummary()
		{
			return
				await _apiCaller.ExecuteAsync(async token => await _apiHolidays.GetUserHolidaysSummary(token));
		}

		/// <summary>
		/// Filtering and paging are defined entirely by holidaysRequest, and the paginated wrapper
		/// is returned without conversion.
		/// </summary>
		public async Task<ResponsePaginated<ResponseHolidaysDto>> GetHolidayTasks(HolidaysFilterRequest holidaysRequest)
		{
			return
				await _apiCaller.ExecuteAsync(async token => await _apiHolidays.GetHolidayTasks(token, holidaysRequest));
		}

		public async Task<Holiday> GetRequestById(Guid guid)
		{
			// The guid goes to the API as given; an empty Guid is not rejected here.
			var holidaysDto = 
				await _apiCaller.ExecuteAsync(async token => await _apiHolidays.GetRequestById(token, guid));
			return _holidaysConverter.GetHolidayFromDto(holidaysDto);
		}

		/// <summary>
		/// onBehalfOf is forwarded unchanged and is not validated here.
		/// </summary>
		public async Task<HolidaysUserInfo> GetUserInfo(string onBehalfOf)
		{
			var holidaysUserInfoDto = 
				await _apiCaller.ExecuteAsync(async token => await _apiHolidays.GetUserInfo(token,onBehalfOf));
			return _holidaysConverter.GetHolidayUserInfoFromDto(holidaysUserInfoDto);
		}
		
		public async Task SaveHoliday(HolidayInformationRequest request)
		{
			await _apiCaller.ExecuteAsync(async token => await _apiHolidays.SaveHoliday(token, request));
		}

		public async Task ChangeStatusRequest(ChangeStatusRequest changeStatusRequest)
		{
			await _apiCaller.ExecuteAsync(async token => await _apiHolidays.ChangeStatusRequest(token, changeStatusRequest));
		}

		public async Task<ResponseFestiveCalendarDto[]> GetAllFestiveCalendar()
		{
			return await _apiCaller.ExecuteAsync(async token => await _apiHolidays.GetAllFestiveCalendar(token));
		}
		
		public async Task<IEnumerable<Holiday>> GetAllHolidays()
		{
			// The whole collection is handed to the converter in one call, whereas expense lists
			// are converted item by item.
			var result = await _apiCaller.ExecuteAsync(async token => await _apiHolidays.GetAllHolidays(token));
			return _holidaysConverter.GetHolidaysFromDto(result);
		}
		
		public async Task<ResponseHolidaysByMonthDto> GetAllHolidaysByMonth(int year,int month)
		{
			// year and month are forwarded without range checks, so a month outside 1 to 12 is
			// left for the API to handle.
			return
				await _apiCaller.ExecuteAsync(async token => await _apiHolidays.GetAllHolidaysByMonth(token,year,month));
		}
		
		public async Task<ResponsePaginated<ResponseHolidaysDto>> GetAllHolidaysByUser(BaseHolidaysFilterRequest holidaysRequest)
		{
			return await _apiCaller.ExecuteAsync(async token => await _apiHolidays.GetAllHolidaysByUser(token, holidaysRequest));
		}

		public async Task<ResponseFestiveCalendarDto[]> GetFestiveCalendarFromCurrentYear()
		{
			return await _apiCaller.ExecuteAsync(async token => await _apiHolidays.GetFestiveCalendarFromCurrentYear(token));
		}

		public async Task<string> GetFirstAvailableDay()
		{
			// The day comes back as the API's string and is not parsed into a date.
			return await _apiCaller.ExecuteAsync(async token => await _apiHolidays.GetFirstAvailableDay(token));
		}

		public async Task<IEnumerable<OperationsDeputyBackupsDto>> GetAllOperationsDeputy()
		{
			return await _apiCaller.ExecuteAsync(async token => await _apiHolidays.GetAllOperationsDeputy(token));
		}
	}
}
