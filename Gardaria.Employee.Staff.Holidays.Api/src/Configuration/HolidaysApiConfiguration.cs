/*
 * Supplies the fixed address pieces for the holidays web API: a base URL read from configuration
 * when the object is built, an API version set to 1, a combined base path, and one relative
 * segment per operation. The handler pairs BaseUrlApiPath with one of these segments on each call.
 * Every value is read-only and set once.
 */
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Staff.Holidays.Api.Contracts;

namespace Gardaria.Employee.Staff.Holidays.Api.Configuration
{
	public class HolidaysApiConfiguration : IHolidaysApiConfiguration
	{
		public int ApiVersion { get; }
		public string BaseUrl { get; }
		/// <summary>
		/// With BaseUrl "X" and version 1, this gives
		/// "X/Gardaria.GardariaUp.WebAPI/api/v1/holidays/". A trailing slash on BaseUrl would
		/// double the separator.
		/// </summary>
		public string BaseUrlApiPath => $"{BaseUrl}/Gardaria.GardariaUp.WebAPI/api/v{ApiVersion}/holidays/";
		public string SaveHoliday => "save";
		public string GetHolidayTasks => "getAllHolidaysTaskByUser";
		public string ChangeStatusRequest => "statusChangeRequest";
		public string GetUserInfo => "userInfo";
		public string GetUserHolidaysSummary => "getUserHolidaysSummary";
		public string GetAllHolidays => "getAllHolidays";
		public string GetAllHolidaysByUser => "getAllHolidaysByUser";
		public string GetRequestById => "getRequestById";
		public string GetFestiveCalendarFromCurrentYear => "getFestiveCalendarFromCurrentYear";
		/// <summary>
		/// The handler fills these placeholders with string.Format, year as {0} and month as {1},
		/// so month 3 becomes "3" with no leading zero.
		/// </summary>
		public string GetAllHolidaysByMonth => "getAllHolidaysByMonth/{0}/{1}";
		public string GetFirstAvailableDay => "getFirstAvailableDay";
		public string GetAllFestiveCalendar => "getAllFestiveCalendar";
		public string GetAllOperationsDeputy => "getAllOperationsDeputy";

		public HolidaysApiConfiguration(IConfigurationService config)
		{
			ApiVersion = 1;
			// Read once here, so this instance does not see later changes to the configuration
			// service's value.
			BaseUrl = config.Config.HolidaysEndPoint;
		}
	}
}
