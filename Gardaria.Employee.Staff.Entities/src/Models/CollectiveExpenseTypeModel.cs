/*
 * Links a CollectiveModel to an ExpenseTypeModel, ExpenseSubTypeModel, AccountBookModel and
 * ApproverTypeModel. Unlike those, its own Id is an int.
 */
namespace Gardaria.Employee.Staff.Entities.Models
{
    public class CollectiveExpenseTypeModel
    {
        #region Public Properties

        public int Id { get; set; }

        public CollectiveModel Collective { get; set; }

        public ExpenseTypeModel ExpenseType { get; set; }

        public ExpenseSubTypeModel ExpenseSubType { get; set; }

        public AccountBookModel AccountBook { get; set; }

        public ApproverTypeModel ApproverType { get; set; }

        #endregion Public Properties
    }
}
