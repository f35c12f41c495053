/*
 * Cost center record with a Name, a DisplayName and a list of ExpensesType children.
 */
namespace Gardaria.Employee.Staff.Entities.DataModel
{
    using SQLiteNetExtensions.Attributes;
    using System.Collections.Generic;

    public class CostCenter
    {
        #region Public Properties

        public string Name { get; set; }

        public string DisplayName { get; set; }

        /// <summary>
        /// SQLite-Net Extensions passes reads, inserts and deletes of a CostCenter on to its
        /// ExpensesType children.
        /// </summary>
        [OneToMany(CascadeOperations = CascadeOperation.CascadeRead | CascadeOperation.CascadeInsert | CascadeOperation.CascadeDelete)]
        public List<ExpensesType> ExpensesType { get; set; }

        #endregion Public Properties
    }
}
