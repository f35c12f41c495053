/*
 * Expense line as returned, with non-nullable Guid ids, a nullable Km and nested type and subtype
 * DTOs; unlike the Request line it also carries ISONumber.
 */
using System;

namespace Gardaria.Employee.Staff.Expenses.Api.Entities.Response
{
    public class ExpenseLineDto
    {
        public Guid Id { get; set; }

        public Guid ExpenseId { get; set; }

        public DateTime Date { get; set; }

        public Guid ExpenseTypeId { get; set; }

        public Guid? ExpenseSubTypeId { get; set; }

        public string Expedient { get; set; }

        public string ISONumber { get; set; }

        public string Reason { get; set; }

        /// <summary>
        /// Km is null when not set; Cost is never null.
        /// </summary>
        public decimal? Km { get; set; }

        public decimal Cost { get; set; }

        public ExpenseTypeDto ExpenseType { get; set; }

        public ExpenseSubTypeDto ExpenseSubType { get; set; }
    }
}
