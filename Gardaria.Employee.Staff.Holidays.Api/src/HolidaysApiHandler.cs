/*
 * Implements the holidays client by turning each interface call into one HTTP request through
 * HttpClientHelper. Every method builds a new Authorization header from the caller's token and
 * takes the base path and the operation's relative segment from the injected configuration. Writes
 * and filtered lists serialize their request object to JSON and send it by POST. Reads are GETs
 * whose response body is read as a string and deserialized with Newtonsoft.Json into the declared
 * return type. The handler keeps no state beyond the configuration, so calls can be made in any
 * order.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Gardaria.Employee.Api.Entities.Response;
using Gardaria.Employee.Api.Helpers;
using Gardaria.Employee.Staff.Holidays.Api.Contracts;
using Gardaria.Employee.Staff.Holidays.Entities.Request;
using Gardaria.Employee.Staff.Holidays.Entities.Response;

namespace Gardaria.Employee.Staff.Holidays.Api
{
	public class HolidaysApiHandler : IHolidaysApiHandler
	{
		/// <summary>
		/// This is the only source of URLs. In the shown configuration, BaseUrlApiPath is an
		/// expression-bodied property, so it is rebuilt on each access.
		/// </summary>
		private readonly IHolidaysApiConfiguration _config;

		public HolidaysApiHandler(IHolidaysApiConfiguration config)
		{
			_config = config;
		}
		
		public async Task SaveHoliday(string userToken, HolidayInformationRequest request)
		{
			// A fresh header dictionary per call means no token is shared between calls. A null
			// token still produces the value "Bearer ".
			var headers = new Dictionary<string, string> { { "Authorization", $"Bearer {userToken}" } };
			// Newtonsoft uses default settings here, so property names are sent as declared on the
			// C# type unless attributes on the request change them.
			var json = JsonConvert.SerializeObject(request);

			// The helper's result is not read, so this method returns no data from the service.
			await HttpClientHelper.HttpPostRequestAsync(headers, _config.BaseUrlApiPath, _config.SaveHoliday, json, "application/json").ConfigureAwait(false);
		}

		public async Task<ResponsePaginated<ResponseHolidaysDto>> GetHolidayTasks(string userToken, HolidaysFilterRequest holidaysRequest)
		{
			var headers = new Dictionary<string, string> { { "Authorization", $"Bearer {userToken}" } };
			var json = JsonConvert.SerializeObject(holidaysRequest);

			var res = await HttpClientHelper.HttpPostRequestAsync(headers, _config.BaseUrlApiPath, _config.GetHolidayTasks, json, "application/json").ConfigureAwait(false);
			// The whole body is buffered as a string before parsing. An empty body deserializes to
			// null instead of throwing.
			var response = await res.Content.ReadAsStringAsync();
			return JsonConvert.DeserializeObject<ResponsePaginated<ResponseHolidaysDto>>(response);
		}

		public async Task ChangeStatusRequest(string userToken, ChangeStatusRequest changeStatusRequest)
		{
			var headers = new Dictionary<string, string> { { "Authorization", $"Bearer {userToken}" } };
			var json = JsonConvert.SerializeObject(changeStatusRequest);

			await HttpClientHelper.HttpPostRequestAsync(headers, _config.BaseUrlApiPath, _config.ChangeStatusRequest, json, "application/json").ConfigureAwait(false);
		}

		public async Task<ResponsePaginated<ResponseHolidaysDto>> GetAllHolidaysByUser(string userToken, BaseHolidaysFilterRequest holidaysRequest)
		{
			var headers = new Dictionary<string, string> { { "Authorization", $"Bearer {userToken}" } };
			var json = JsonConvert.SerializeObject(holidaysRequest);
			
			// This follows the same flow as GetHolidayTasks, but uses the narrower base filter
			// type and the by-user segment.
			var res = await HttpClientHelper.HttpPostRequestAsync(headers, _config.BaseUrlApiPath, _config.GetAllHolidaysByUser, json, "application/json").ConfigureAwait(false);
			var response =  await res.Content.ReadAsStringAsync();
			return JsonConvert.DeserializeObject<ResponsePaginated<ResponseHolidaysDto>>(response);
		}

		
		public async Task<HolidaysSummaryDto> GetUserHolidaysSummary(string userToken)
		{
			var headers = new Dictionary<string, string> { { "Authorization", $"Bearer {userToken}" } };

			// This GET has no body and only the base path and segment are passed, so the summary
			// depends on the token alone.
			var res = await HttpClientHelper
				.HttpGetRequestAsync(headers, _config.BaseUrlApiPath, _config.GetUserHolidaysSummary)
				.ConfigureAwait(false);
			var response = await res.Content.ReadAsStringAsync();
			return JsonConvert.DeserializeObject<HolidaysSummaryDto>(response);
		}
		
		public async Task<ResponseHolidaysUserInfoDto> GetUserInfo(string userToken, string onBehalfOf)
		{
			var headers = new Dictionary<string, string> { { "Authorization", $"Bearer {userToken}" } };
			// The value is interpolated unchanged after '?'. For example, "abc" gives
			// "?onBehalfOf=abc", and null gives "?onBehalfOf=".
			var endPoint = $"?onBehalfOf={onBehalfOf}";
			
			var res = await HttpClientHelper
				.HttpGetRequestAsync(headers, _config.BaseUrlApiPath, _config.GetUserInfo, endPoint)
				.ConfigureAwait(false);
			var response = await res.Content.ReadAsStringAsync();
			return JsonConvert.DeserializeObject<ResponseHolidaysUserInfoDto>(response);
		}
		
		public async Task<ResponseHolidaysDto[]> GetAllHolidays(string userToken)
		{
			var headers = new Dictionary<string, string> { { "Authorization", $"Bearer {userToken}" } };

			var res = await HttpClientHelper
				.HttpGetRequestAsync(headers, _config.BaseUrlApiPath, _config.GetAllHolidays)
				.ConfigureAwait(false);
			var response = await res.Content.ReadAsStringAsync();
			return JsonConvert.DeserializeObject<ResponseHolidaysDto[]>(response);
		}
		
		public async Task<ResponseHolidaysDto> GetRequestById(string userToken, Guid guid)
		{
			var headers = new Dictionary<string, string> { { "Authorization", $"Bearer {userToken}" } };
			// A Guid formats as 32 hex digits in hyphenated 8-4-4-4-12 groups after requestId=.
			var endPoint = $"?requestId={guid}";

			// Unlike GetUserInfo, this passes an extra string.Empty argument to the helper after
			// the query string.
			var res = await HttpClientHelper.HttpGetRequestAsync(headers, _config.BaseUrlApiPath, _config.GetRequestById, endPoint, string.Empty)
				.ConfigureAwait(false);
			var response = await res.Content.ReadAsStringAsync();
			return JsonConvert.DeserializeObject<ResponseHolidaysDto>(response);
		}

		public async Task<ResponseFestiveCalendarDto[]> GetFestiveCalendarFromCurrentYear(string userToken)
		{
			var headers = new Dictionary<string, string> { { "Authorization", $"Bearer {userToken}" } };

			var res = await HttpClientHelper
				.HttpGetRequestAsync(headers, _config.BaseUrlApiPath, _config.GetFestiveCalendarFromCurrentYear)
				.ConfigureAwait(false);
			var response =  await res.Content.ReadAsStringAsync();
			return JsonConvert.DeserializeObject<ResponseFestiveCalendarDto[]>(response);
		}
		
		public async Task<ResponseHolidaysByMonthDto> GetAllHolidaysByMonth(string userToken, int year, int month)
		{
			var headers = new Dictionary<string, string> { { "Authorization", $"Bearer {userToken}" } };

			var res = await HttpClientHelper
				.HttpGetRequestAsync(headers, _config.BaseUrlApiPath, string.Format(_config.GetAllHolidaysByMonth, year, month))
				.ConfigureAwait(false);
			var response =  await res.Content.ReadAsStringAsync();
			return JsonConvert.DeserializeObject<ResponseHolidaysByMonthDto>(response);
		}
		
		public async Task<string> GetFirstAvailableDay(string userToken)
		{
			var headers = new Dictionary<string, string> { { "Authorization", $"Bearer {userToken}" } };

			var res = await HttpClientHelper
				.HttpGetRequestAsync(headers, _config.BaseUrlApiPath, _config.GetFirstAvailableDay)
				.ConfigureAwait(false);
			var response =  await res.Content.ReadAsStringAsync();
			// The body must be a JSON string literal: "abc" with its quotes yields abc, JSON null
			// yields null, and an unquoted word makes Newtonsoft throw.
			return JsonConvert.DeserializeObject<string>(response);
		}
		
		public async Task<ResponseFestiveCalendarDto[]> GetAllFestiveCalendar(string userToken)
		{
			var headers = new Dictionary<string, string> { { "Authorization", $"Bearer {userToken}" } };

			var res = await HttpClientHelper
				.HttpGetRequestAsync(headers, _config.BaseUrlApiPath, _config.GetAllFestiveCalendar)
				.ConfigureAwait(false);
			var response =  await res.Content.ReadAsStringAsync();
			return JsonConvert.DeserializeObject<ResponseFestiveCalendarDto[]>(response);
		}

		public async Task<IEnumerable<OperationsDeputyBackupsDto>> GetAllOperationsDeputy(string userToken)
		{
			var headers = new Dictionary<string, string> { { "Authorization", $"Bearer {userToken}" } };

			var res = await HttpClientHelper
				.HttpGetRequestAsync(headers, _config.BaseUrlApiPath, _config.GetAllOperationsDeputy)
				.ConfigureAwait(false);
			var response =  await res.Content.ReadAsStringAsync();
			// For an IEnumerable target, Newtonsoft chooses the concrete collection type, so
			// callers should not assume they receive an array.
			return JsonConvert.DeserializeObject<IEnumerable<OperationsDeputyBackupsDto>>(response);
		}
	}
}
