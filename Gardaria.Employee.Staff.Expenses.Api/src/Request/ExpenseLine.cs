/*
 * One expense line with Guid ids; Id, ExpenseId, subtype and Km are nullable and may stay unset,
 * while date, type and cost are non-nullable value types.
 */
using System;

namespace Gardaria.Employee.Staff.Expenses.Api.Entities.Request
{
    public class ExpenseLine
    {
        public Guid? Id { get; set; }

        public Guid? ExpenseId { get; set; }

        public DateTime Date { get; set; }

        public Guid ExpenseTypeId { get; set; }

        public Guid? ExpenseSubTypeId { get; set; }

        public string Expedient { get; set; }

        public string Reason { get; set; }

        public decimal? Km { get; set; }

        public decimal Cost { get; set; }
    }
}
