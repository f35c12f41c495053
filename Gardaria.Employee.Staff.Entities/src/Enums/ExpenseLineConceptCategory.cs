/*
 * Four concept categories numbered from 0, so the default is Food.
 */
namespace Gardaria.Employee.Staff.Entities.Enums
{
	public enum ExpenseLineConceptCategory : int
	{
		Food = 0,
		Others = 1,
		Car = 2,
		Hotel = 3
	}
}
