/*
 * One comment on an expense, with its type, date and author.
 */
using System;

namespace Gardaria.Employee.Staff.Expenses.Api.Entities.Request
{
    public class Comment
    {
        public string Id { get; set; }

        public string ExpenseId { get; set; }

        public int CommentType { get; set; }

        public DateTime CommentDate { get; set; }

        /// <summary>
        /// C# bars a member named like its class, so the text sits here.
        /// </summary>
        public string Comment_ { get; set; }

        public string CommentBy { get; set; }
    }
}
