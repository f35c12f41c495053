/*
 * NotValid is a compile-time constant equal to HTTP 412 Precondition Failed; StatusCode holds any
 * code.
 */
namespace Gardaria.Employee.Staff.Expenses.Api.Entities.Response
{
    public class ResponseCodeExpenses
    {
        public const System.Net.HttpStatusCode NotValid = System.Net.HttpStatusCode.PreconditionFailed;

        public System.Net.HttpStatusCode StatusCode { get; set; }
    }
}
