/*
 * Names an expense by Guid, the acting user, the integer status to set and any rejection comments.
 */
using System;

namespace Gardaria.Employee.Staff.Expenses.Api.Entities.Request
{
    public class ExpenseApproveRejectRequest
    {
        public Guid ExpenseId { get; set; }

        public string User { get; set; }

        public int NewStatus { get; set; }

        public string RejectedComments { get; set; }
    }
}
