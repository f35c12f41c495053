/*
 * Expense type entry: a name, an optional price, and IsKm and IsDieta flags.
 */
namespace Gardaria.Employee.Staff.Entities.DataModel
{
	public class ExpensesType
	{
		public string Expenses { get; set; }
		public double? Price { get; set; }
		public bool IsKm { get; set; }
		public bool IsDieta { get; set; }
	}
}
