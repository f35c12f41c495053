/*
 * Contract for creating or editing an expense report. The view binds the comment, type,
 * image-error and loading texts and lists the report's lines. Async commands pick a type, add or
 * delete attachments, add or edit lines, send the report or save it as a draft.
 */
using System.Collections.ObjectModel;
using MvvmCross.Commands;
using Gardaria.Employee.MVVM.Models.Utils;
using Gardaria.Employee.Staff.Entities.DataModel;

namespace Gardaria.Employee.Staff.MVVM.IViewModels.Expenses
{
    public interface IExpenseEditViewModel
    {
        bool IsLabel { get; set; }
        bool IsNewLineButtonEnabled { get; }
        bool IsButtonEnabled { get; }
        bool IsExpenseCommentEmpty { get; }

        ObservableCollection<ExpenseLine> ExpensesLines { get; }

        string ExpenseComment { get; set; }
        string ImageError { get; set; }
        string ExpenseType { get; set; }
        string ExpenseLineTitle { get; }
        string NewOrEditExpense_TitlePage { get; }
        string LoadingText { get; set; }

        IMvxAsyncCommand CmdDoSelectExpenseType { get; }

        IMvxAsyncCommand AddAttachment { get; }
        IMvxAsyncCommand<AttachmentFile> DeleteAttachment { get; }
        IMvxAsyncCommand CmdCreateNewExpenseLine { get; }
        IMvxAsyncCommand CmdSendExpense { get; }
        IMvxAsyncCommand CmdSaveDraftExpense { get; }
        /// <summary>
        /// Deleting a line is the only synchronous command here; every other command is async.
        /// </summary>
        IMvxCommand<ExpenseLine> CmdDeleteItemSelected { get; }
        IMvxAsyncCommand<ExpenseLine> CmdEditItemSelected { get; }
    }
}
