/*
 * Describes the read-only endpoint settings the holidays handler depends on, so a test or another
 * host can supply different base addresses and segment strings.
 */
namespace Gardaria.Employee.Staff.Holidays.Api.Contracts
{
	public interface IHolidaysApiConfiguration
	{
		
		int ApiVersion { get; }
		string BaseUrl { get; }
		string BaseUrlApiPath { get; }
		string SaveHoliday { get; }
		string GetHolidayTasks { get; }
		string ChangeStatusRequest { get; }
		string GetUserInfo { get; }
		string GetAllHolidays { get; }
		string GetUserHolidaysSummary { get; }
		string GetAllHolidaysByUser { get; }
		string GetRequestById { get; }
		string GetFestiveCalendarFromCurrentYear { get; }
		/// <summary>
		/// Callers use this as a composite format string with year as {0} and month as {1}.
		/// </summary>
		string GetAllHolidaysByMonth { get; }
		string GetFirstAvailableDay { get; }
		string GetAllFestiveCalendar { get; }
		string GetAllOperationsDeputy { get; }
	}
}
