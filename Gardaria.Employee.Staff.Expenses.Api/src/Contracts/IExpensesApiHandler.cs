using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Staff.Entities.DataModel;
using Gardaria.Employee.Staff.Expenses.Api.Entities.Request;
using Gardaria.Employee.Staff.Expenses.Api.Entities.Response;

namespace Gardaria.Employee.Staff.Expenses.Api.Contracts
{
    /// <summary>
    /// Each member takes the caller's bearer token per call. Results are the server's JSON
    /// deserialized into the declared type, except DownloadDocument (the raw file bytes) and
    /// Update and DeleteDraft (the reply text as sent).
    /// </summary>
    public interface IExpensesApiHandler
    {
        Task<ExpensesSummaryDto> GetExpensesSummary(string userToken);
        Task<UserInfoDto> GetUserInfo(string userToken);
        Task<IEnumerable<ExpenseDto>> GetOwn(GetOwnRequest request, string userToken);
        /// <summary>
        /// Saves a new expense note, then uploads each of its attachments that has content, since
        /// the attachments are not part of the JSON body.
        /// </summary>
        Task Create(SaveExpenseDto request, string userToken);
        Task<ExpenseDto> GetExpenseDetail(string expenseId, string userToken);
        Task<IEnumerable<ExpenseAttachmentDto>> GetExpenseAttachments(string expenseId, string userToken);
        Task<byte[]> DownloadDocument(string userToken, Guid id, string fileName);
        Task<IEnumerable<ExpenseDto>> GetMyTasks(ExpensesFilterRequest request, string userToken);
        Task ChangeStatusExpenseNote(ExpenseApproveRejectRequest request, string userToken);
        Task<string> Update(ExpenseDto request, string userToken);
        Task<string> DeleteDraft(string expenseId, string userToken);
    }
}
