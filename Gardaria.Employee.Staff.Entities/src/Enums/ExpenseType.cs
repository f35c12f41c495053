/*
 * Two expense kinds numbered from 1; 0 matches no member.
 */
namespace Gardaria.Employee.Staff.Entities.Enums
{
	public enum ExpenseType : int
	{
		Taxi = 1,
		Avion = 2
	}
}
