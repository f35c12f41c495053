/*
 * Expense subtype with a nullable Guid Id, a Name, a Code and an Active flag.
 */
namespace Gardaria.Employee.Staff.Entities.Models
{
    using System;
    public class ExpenseSubTypeModel
    {
        #region Public Constructors

        public ExpenseSubTypeModel()
        {
        }

        /// <summary>
        /// Copies all four properties. Since they are a Guid, strings and a bool, the copy shares
        /// nothing changeable with subtype, which must not be null.
        /// </summary>
        public ExpenseSubTypeModel(ExpenseSubTypeModel subtype)
        {
            Id = subtype.Id;
            Name = subtype.Name;
            Code = subtype.Code;
            Active = subtype.Active;
        }

        #endregion Public Constructors

        #region Public Properties

        public Guid? Id { get; set; }

        public string Name { get; set; }

        public string Code { get; set; }

        public bool Active { get; set; }

        #endregion Public Properties
    }
}
