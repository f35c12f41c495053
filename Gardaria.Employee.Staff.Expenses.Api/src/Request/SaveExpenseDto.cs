/*
 * Expense save shape: comment, integer status, impersonation pair and lines as
 * Request.ExpenseLineDto with string ids. Attachments carry JsonIgnore, so Newtonsoft neither
 * reads nor writes them and they must be set in code.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Expenses.Api.Entities.Response;

namespace Gardaria.Employee.Staff.Expenses.Api.Entities.Request
{
    public class SaveExpenseDto
    {
        public Guid? Id { get; set; }

        public string Comment { get; set; }

        public OnBehalfDto OnBehalf { get; set; }

        public List<ExpenseLineDto> ExpenseLines { get; set; }

        public int Status { get; set; }

        [JsonIgnore]
        public List<ExpenseAttachmentDto> Attachments { get; set; }
    }
}
