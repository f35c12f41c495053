/*
 * Area and department of a staff user, both as strings.
 */
namespace Gardaria.Employee.Staff.Entities.DataModel
{
	public class StaffUser
	{
		public string Area { get; set; }
		public string Department { get; set; }
	}
}
