/*
 * Same two user fields as OnBehalf, used by SaveExpenseDto's OnBehalf property.
 */
namespace Gardaria.Employee.Staff.Expenses.Api.Entities.Request
{
    public class OnBehalfDto
    {
        public string UserToImpersonate { get; set; }

        public string User { get; set; }
    }
}
