/*
 * Collective lookup entry with a Guid Id, a Code, a Name and an Active flag. It is used as the
 * Collective of CollectiveExpenseTypeModel.
 */
namespace Gardaria.Employee.Staff.Entities.Models
{
    using System;
    public class CollectiveModel
    {
        #region Public Properties

        public Guid Id { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }

        public bool Active { get; set; }

        #endregion Public Properties
    }
}
