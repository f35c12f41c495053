/*
 * Declares the asynchronous operations for expense notes: the summary, user info, listing and
 * fetching expenses, saving, attachments, status changes, document downloads, task lists,
 * relaunching and deleting drafts. Every member returns a Task, so callers await each call, and
 * none takes a cancellation token.
 */
using Gardaria.Employee.Staff.Entities.DataModel;
using Gardaria.Employee.Staff.Entities.Models;
using Gardaria.Employee.Staff.Expenses.Api.Entities.Request;
using Gardaria.Employee.Staff.Expenses.Api.Entities.Response;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Gardaria.Employee.Staff.BL.IManagement
{
    public interface IManagementExpenses
    {
        Task<ExpensesSummaryDto> GetExpensesSummary();
        Task<UserInfoModel> GetUserInfo();
        Task<IEnumerable<Expense>> GetExpenses(GetOwnRequest getOwnRequest);
        Task SaveExpense(Expense expense);
        Task<Expense> GetExpense(string expenseId);
        Task<IEnumerable<AdjuntoModel>> GetAttachments(string expenseId);
        /// <summary>
        /// The new status is a plain int and travels with a free-text comment.
        /// </summary>
        Task ChangeStatusExpenseNote(string expenseId, int status, string comment);
        Task<byte[]> DownloadDocument(Guid id, string fileName);
        Task<IEnumerable<ExpenseDto>> GetMyTasks(ExpensesFilterRequest expensesFilter);
        Task<string> RelaunchNotaGasto(Expense expense);
        Task<string> DeleteDraft(Expense expense);
    }
}
