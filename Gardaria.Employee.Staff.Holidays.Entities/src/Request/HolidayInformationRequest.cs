/*
 * Adds nothing to BaseHoliday, so it carries exactly those fields.
 */
using Gardaria.Employee.Staff.Holidays.Entities.Base;

namespace Gardaria.Employee.Staff.Holidays.Entities.Request
{
	public class HolidayInformationRequest : BaseHoliday
    {
    }
}
