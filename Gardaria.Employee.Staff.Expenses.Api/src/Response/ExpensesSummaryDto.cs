/*
 * Pending amount and count, with isApprover defaulting to true unless set to false.
 */
namespace Gardaria.Employee.Staff.Expenses.Api.Entities.Response
{
    public class ExpensesSummaryDto
    {
        public decimal? TotalPendingAmount { get; set; }

        public int TotalPendingRequest { get; set; }

        public bool isApprover { get; set; } = true;
    }
}
