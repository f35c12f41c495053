/*
 * Paging, sorting and filter criteria for listing holiday requests; unset, it asks for page size
 * 10 sorted by Created with direction 1.
 */
namespace Gardaria.Employee.Staff.Holidays.Entities.Request
{
	using System.Collections.Generic;

	public class BaseHolidaysFilterRequest
	{
		/// <summary>
		/// From and To are strings, so parsing them is left to the reader.
		/// </summary>
		public string From { get; set; }

		public string To { get; set; }

		public string Number { get; set; }

		public List<int> Status { get; set; }

		public string User { get; set; }

		public int PageIndex { get; set; }
		
		public int PageSize { get; set; } = 10;
		
		public string SortBy { get; set; } = "Created";
		
		public int SortDirection { get; set; } = 1;
	}
}
