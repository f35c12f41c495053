/*
 * A reason text keyed by an integer id.
 */
namespace Gardaria.Employee.Staff.Expenses.Api.Entities.Response
{
    public class ExpenseReasonDto
    {
        public int Id { get; set; }

        public string Reason { get; set; }
    }
}
