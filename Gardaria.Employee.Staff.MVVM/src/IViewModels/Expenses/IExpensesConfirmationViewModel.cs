/*
 * Contract for an expense confirmation screen holding an approval flag and a menu title.
 */
namespace Gardaria.Employee.Staff.MVVM.IViewModels.Expenses
{
    public interface IExpensesConfirmationViewModel
    {
        public bool IsApprovingExpense { get; set; }
        string MenuTitle { get; set; }
    }
}
