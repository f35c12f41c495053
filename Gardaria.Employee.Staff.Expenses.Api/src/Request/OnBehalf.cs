/*
 * Pairs the acting user with the user to impersonate.
 */
namespace Gardaria.Employee.Staff.Expenses.Api.Entities.Request
{
    public class OnBehalf
    {
        public string UserToImpersonate { get; set; }

        public string User { get; set; }
    }
}
