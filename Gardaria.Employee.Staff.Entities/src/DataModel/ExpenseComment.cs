/*
 * One comment on an expense, linked through ExpenseId, with its CommentType, CommentDate, text and
 * the CommentBy author string.
 */
namespace Gardaria.Employee.Staff.Entities.DataModel
{
    using System;
    using SQLiteNetExtensions.Attributes;

    public class ExpenseComment
    {
        public Guid Id { get; set; }
        public Guid ExpenseId { get; set; }
        public CommentType CommentType { get; set; }
        public DateTime CommentDate { get; set; }
        public string Comment { get; set; }
        public string CommentBy { get; set; }
    }
}
