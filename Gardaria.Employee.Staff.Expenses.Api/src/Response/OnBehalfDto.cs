/*
 * Impersonation pair used by UserInfoDto's Personas list.
 */
namespace Gardaria.Employee.Staff.Expenses.Api.Entities.Response
{
    public class OnBehalfDto
    {
        public string UserToImpersonate { get; set; }

        public string User { get; set; }
    }
}
