/*
 * An attachment keyed by Guid that carries the file's raw bytes alongside its name and optional
 * size.
 */
using System;

namespace Gardaria.Employee.Staff.Expenses.Api.Entities.Request
{
    public class ExpenseAttachment
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public decimal? Size { get; set; }

        public byte[] FileStream { get; set; }
    }
}
