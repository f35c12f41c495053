/*
 * Account book lookup entry: a Guid Id, a Code and an Active flag, referenced by
 * CollectiveExpenseTypeModel.
 */
namespace Gardaria.Employee.Staff.Entities.Models
{
    using System;
    public class AccountBookModel
    {
        #region Public Properties

        public Guid Id { get; set; }

        public string Code { get; set; }

        public bool Active { get; set; }

        #endregion Public Properties
    }
}
