/*
 * Approver type lookup entry with a Guid Id, a Name, a Code and an Active flag.
 * CollectiveExpenseTypeModel refers to it.
 */
namespace Gardaria.Employee.Staff.Entities.Models
{
    using System;
    public class ApproverTypeModel
    {
        #region Public Properties

        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Code { get; set; }

        public bool Active { get; set; }

        #endregion Public Properties
    }
}
