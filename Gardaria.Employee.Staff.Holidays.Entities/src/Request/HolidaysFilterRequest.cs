/*
 * The base holiday-list filter plus one extra Manager string criterion.
 */
namespace Gardaria.Employee.Staff.Holidays.Entities.Request
{
	public class HolidaysFilterRequest : BaseHolidaysFilterRequest
    {
		public string Manager { get; set; }
	}
}
