/*
 * Wraps a sequence of HolidaySummaryData rows, each an employee's holiday span with its request
 * creation date.
 */
namespace Gardaria.Employee.Staff.Holidays.Entities.Response
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel.DataAnnotations;

	public class ResponseHolidaysByMonthDto
    {
		/// <summary>
		/// Null until assigned.
		/// </summary>
		public IEnumerable<HolidaySummaryData> Data { get; set; }
    }
	public class HolidaySummaryData
	{
		public string EmployeeId { get; set; }

		public DateTime BeginDate { get; set; }

		public DateTime EndDate { get; set; }

		public DateTime RequestCreationDate { get; set; }

		/// <summary>
		/// Non-nullable here, so a missing business-day count surfaces as 0.
		/// </summary>
		public int CurrentYearBusinessDays { get; set; }

		public int LastYearBusinessDays { get; set; }
	}
}
