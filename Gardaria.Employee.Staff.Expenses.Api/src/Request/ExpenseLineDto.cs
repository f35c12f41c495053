/*
 * Expense line whose type ids are strings and whose Km is object, so any JSON value fits there and
 * must be converted before use as a number.
 */
using System;

namespace Gardaria.Employee.Staff.Expenses.Api.Entities.Request
{
    public class ExpenseLineDto
    {
        public DateTime Date { get; set; }

        public string ExpenseTypeId { get; set; }

        public string ExpenseSubTypeId { get; set; }

        public string Expedient { get; set; }

        public string Reason { get; set; }

        public string ISONumber { get; set; }

        public decimal Cost { get; set; }

        public object Km { get; set; }
    }
}
