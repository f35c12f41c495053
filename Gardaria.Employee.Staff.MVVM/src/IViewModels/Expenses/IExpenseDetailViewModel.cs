/*
 * Contract for displaying an expense report and its lines. Status, icon, comments, type and base
 * are read-only strings, while ExpenseLinePosition and the ListExpenseLines collection are also
 * settable.
 */
using System.Collections.ObjectModel;
using Gardaria.Employee.Staff.Entities.DataModel;

namespace Gardaria.Employee.Staff.MVVM.IViewModels.Expenses
{
    public interface IExpenseDetailViewModel
    {
        bool IsEditable { get; }
        bool ListIsVisible { get; }
        int ExpenseLinePosition { get; set; }
        int ExpenseLinesCount { get; }
        int Status { get; }
        string ExpenseLineTitle { get; }
        string StatusIcon { get; }
        string StatusComment { get; }
        string ReportComment { get; }
        string ExpenseTypeName { get; }
        string Base { get; }
        string CardSelectedLine { get; }
        ObservableCollection<ExpenseLine> ListExpenseLines { get; set; }
    }
}
