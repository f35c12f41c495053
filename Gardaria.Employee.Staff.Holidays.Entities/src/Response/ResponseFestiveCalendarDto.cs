/*
 * One dated calendar entry with a description, a Type held as decimal, and a Base string.
 */
namespace Gardaria.Employee.Staff.Holidays.Entities.Response
{
	using System;
	using System.ComponentModel.DataAnnotations;

	public class ResponseFestiveCalendarDto
    {
		public DateTime Date { get; set; }
		
		public string Description { get; set; }
		
		public decimal Type { get; set; }
		
		public string Base { get; set; }
    }
}
