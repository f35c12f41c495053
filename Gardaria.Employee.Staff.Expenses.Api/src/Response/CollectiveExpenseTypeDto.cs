/*
 * Links a collective to an expense type and optional subtype, with account book, approver type,
 * prices, country and flags. Each link is given both as a Guid and as a nested DTO.
 */
using System;

namespace Gardaria.Employee.Staff.Expenses.Api.Entities.Response
{
    public class CollectiveExpenseTypeDto
    {
        public int Id { get; set; }

        public Guid CollectiveId { get; set; }

        public Guid ExpenseTypeId { get; set; }

        public Guid? ExpenseSubTypeId { get; set; }

        public Guid AccountBookId { get; set; }

        public Guid ApproverTypeId { get; set; }

        public decimal? UnitPrice { get; set; }

        /// <summary>
        /// UnitPrice and LimitPrice are nullable, so no value means none set rather than zero.
        /// </summary>
        public decimal? LimitPrice { get; set; }

        public string Country { get; set; }

        public bool IsKm { get; set; }

        public bool? PayOnPayroll { get; set; }

        public bool Active { get; set; }

        public bool NeedAttachment { get; set; }

        public CollectiveDto Collective { get; set; }

        public ExpenseTypeDto ExpenseType { get; set; }

        public ExpenseSubTypeDto ExpenseSubType { get; set; }

        public AccountBookDto AccountBook { get; set; }

        public ApproverTypeDto ApproverType { get; set; }
    }
}
