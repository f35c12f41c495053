/*
 * Expense header, lines, attachments and comments in one object, with status as a plain nullable
 * int rather than an enum. Lines and attachments use the Request types, whose ids are Guids, while
 * comments reuse the Response comment DTO.
 */
using System;
using System.Collections.Generic;
using Gardaria.Employee.Staff.Expenses.Api.Entities.Response;

namespace Gardaria.Employee.Staff.Expenses.Api.Entities.Request
{
    public class ExpenseDTO
    {
        public Guid? Id { get; set; }

        public int? Status { get; set; }

        public string Number { get; set; }

        public DateTime? Date { get; set; }

        public OnBehalf OnBehalf { get; set; }

        public string User { get; set; }

        public string Ceco { get; set; }

        public string Base { get; set; }

        public string Comment { get; set; }

        public decimal? Amount { get; set; }

        public string ApproverName { get; set; }

        public string Approver { get; set; }

        public string Reviewer { get; set; }

        public string EmployeeName { get; set; }

        public string EmployeeManager { get; set; }

        /// <summary>
        /// Attempts is a non-nullable int, so it reads 0 when not set.
        /// </summary>
        public int Attempts { get; set; }

        public string CheckName { get; set; }

        public List<ExpenseLine> ExpenseLines { get; set; }

        public List<ExpenseAttachment> Attachments { get; set; }

        public List<ExpenseCommentDto> Comments { get; set; }
    }
}
