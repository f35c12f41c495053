/*
 * Five int day counters. Being non-nullable, each reads 0 when never set, unlike the nullable
 * counts in BaseHoliday.
 */
namespace Gardaria.Employee.Staff.Holidays.Entities.Response
{
	using System.ComponentModel.DataAnnotations;

	public class HolidaysSummaryDto
    {
		public int HolidaysPending { get; set; }
		
		public int HolidaysAvailableDays { get; set; }
		
		public int TotalDays { get; set; }
		
		public int HolidaysCurrentYearAvailableDays { get; set; }
		
		public int HolidaysLastYearAvailableDays { get; set; }
    }
}
