/*
 * Response shape identical to BaseHoliday, with no members of its own.
 */
using System.ComponentModel.DataAnnotations;
using Gardaria.Employee.Staff.Holidays.Entities.Base;

namespace Gardaria.Employee.Staff.Holidays.Entities.Response
{
	public class ResponseHolidaysDto : BaseHoliday
    {
    }
}
