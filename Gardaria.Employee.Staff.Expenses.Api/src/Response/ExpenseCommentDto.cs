/*
 * Response form of Request.Comment, with Guid ids and its text in a property named Comment.
 */
using System;

namespace Gardaria.Employee.Staff.Expenses.Api.Entities.Response
{
    public class ExpenseCommentDto
    {
        public Guid Id { get; set; }

        public Guid ExpenseId { get; set; }

        public int CommentType { get; set; }

        public DateTime CommentDate { get; set; }

        public string Comment { get; set; }

        public string CommentBy { get; set; }
    }
}
