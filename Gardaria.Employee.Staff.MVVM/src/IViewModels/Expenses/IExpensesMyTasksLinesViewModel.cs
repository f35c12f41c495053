/*
 * Contract for reviewing an expense report with approve and reject actions. Read-only strings
 * describe the requester, the approver, the cost centre, the base, the status and the comments.
 * ExpenseLinePosition and ListExpenseLines cover the report's lines, and a bindable dialog comment
 * and an error flag support the accept and reject dialog commands.
 */
using System.Collections.ObjectModel;
using MvvmCross.Commands;
using Gardaria.Employee.Staff.Entities.DataModel;

namespace Gardaria.Employee.Staff.MVVM.IViewModels.Expenses
{
    public interface IExpensesMyTasksLinesViewModel
    {
        #region Properties

        /// <summary>
        /// IsRejected and IsLblErrorVisible can be written from outside, unlike the descriptive
        /// strings below them.
        /// </summary>
        bool IsRejected { get; set; }
        bool IsLblErrorVisible { get; set; }
        bool ShowApproverButtons { get; }
        bool ListIsVisible { get; }
        int ExpenseLinePosition { get; set; }
        int ExpenseLinesCount { get; }
        int Status { get; }
        string LoadingText { get; set; }
        string PopUpDialogComment { get; set; }
        string ExpenseLineTitle { get; }
        string RequestDate { get; }
        string ResponsableName { get; }
        string EmployeeName { get; }
        string EmployeeJob { get; }
        string EmployeeDepartament { get; }
        string StatusIcon { get; }
        string StatusComment { get; }
        string Ceco { get; }
        string Base { get; }
        string CardSelectedLine { get; }
        string ReportComment { get; }
        ObservableCollection<ExpenseLine> ListExpenseLines { get; set; }

        #endregion

        #region Commands

        /// <summary>
        /// The approve and reject commands are separate from CmdAcceptDialog and CmdRejectDialog,
        /// so each has its own binding.
        /// </summary>
        IMvxAsyncCommand CmdApproveExpenseNote { get; }
        IMvxAsyncCommand CmdRejectExpenseNote { get; }
        IMvxAsyncCommand CmdAcceptDialog { get; }
        IMvxAsyncCommand CmdRejectDialog { get; }

        #endregion
    }
}
