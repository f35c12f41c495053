/*
 * Response counterpart of Request.ExpenseDTO: the same fields, but Status is a nullable
 * ExpenseStatus enum and lines and attachments use the Response DTOs. ExpenseLineDto here resolves
 * to Response.ExpenseLineDto, because the enclosing namespace wins over the using for Request,
 * while OnBehalf still comes from Request.
 */
using System;
using System.Collections.Generic;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Expenses.Api.Entities.Request;

namespace Gardaria.Employee.Staff.Expenses.Api.Entities.Response
{
    public class ExpenseDto
    {
        public Guid? Id { get; set; }

        public ExpenseStatus? Status { get; set; }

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
        /// Non-nullable, so Attempts reads 0 when not set.
        /// </summary>
        public int Attempts { get; set; }

        public string CheckName { get; set; }

        public List<ExpenseLineDto> ExpenseLines { get; set; }

        public List<ExpenseAttachmentDto> Attachments { get; set; }

        public List<ExpenseCommentDto> Comments { get; set; }
    }
}
