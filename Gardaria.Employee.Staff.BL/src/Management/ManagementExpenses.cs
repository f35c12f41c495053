/*
 * Exposes expense operations by sending each request through the base class's shared _apiCaller to
 * the _apiExpense client, handing every call the token that ExecuteAsync supplies. Injected
 * converters turn responses into app models for single expenses, expense lists, attachments and
 * user info, while the summary and task paths return API DTOs directly. Status changes read the
 * first locally stored user to identify who acts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.Api.Entities.Response;
using Gardaria.Employee.Entities.DataModel.Users;
using Gardaria.Employee.Staff.BL.IManagement;
using Gardaria.Employee.Staff.Converter.IDtoConverter;
using Gardaria.Employee.Staff.Entities.DataModel;
using Gardaria.Employee.Staff.Entities.Models;
using Gardaria.Employee.Staff.Expenses.Api.Entities.Request;
using Expense = Gardaria.Employee.Staff.Entities.DataModel.Expense;

namespace Gardaria.Employee.Staff.BL.Management
{
	public class ManagementExpenses : ManagementStaffBase, IManagementExpenses
	{
		private readonly IExpensesConverter _expensesConverter;
		private readonly IUserInfoConverter _userInfoConverter;

		public ManagementExpenses(IExpensesConverter expensesConverter, IUserInfoConverter userInfoConverter)
		{
			_expensesConverter = expensesConverter;
			_userInfoConverter = userInfoConverter;
		}

		public async Task<Gardaria.Employee.Staff.Expenses.Api.Entities.Response.ExpensesSummaryDto> GetExpensesSummary()
		{
			return await _apiCaller.ExecuteAsync(async token => await _apiExpense.GetExpensesSummary(token));
		}

		public async Task<UserInfoModel> GetUserInfo()
		{
			var result = await _apiCaller.ExecuteAsync(async s => await _apiExpense.GetUserInfo(s));
			return _userInfoConverter.GetUserInfoFromDto(result);
		}

		public async Task<IEnumerable<Expense>> GetExpenses(GetOwnRequest getOwnRequest)
		{
			var result = await _apiCaller.ExecuteAsync(async token => await _apiExpense.GetOwn(getOwnRequest, token));
			// Select is deferred, so each expense DTO is converted only when the result is
			// enumerated, and again on every further enumeration.
			return result.Select((x) => _expensesConverter.GetExpenseFromDto(x));
		}

		public async Task SaveExpense(Expense expense)
		{
			// The request is built before the API call, so a conversion failure stops the save
			// before anything is sent.
			var request = _expensesConverter.GetSaveExpenseToDto(expense);
			await _apiCaller.ExecuteAsync(async token => await _apiExpense.Create(request,token));
			
		}

		public async Task<Expense> GetExpense(string expenseId)
		{
			var expenseDto = await _apiCaller.ExecuteAsync(async token => await _apiExpense.GetExpenseDetail(expenseId, token));
			return _expensesConverter.GetExpenseFromDto(expenseDto);
		}


		public async Task<IEnumerable<AdjuntoModel>> GetAttachments(string expenseId)
		{
			var attachmentsDto = await _apiCaller.ExecuteAsync(async token => await _apiExpense.GetExpenseAttachments(expenseId, token));
			return _expensesConverter.GetAttachmentsFromDto(attachmentsDto);
		}
		
		public async Task<byte[]> DownloadDocument(Guid id, string fileName)
		{
			var user = (await UserRepository.GetAll().ConfigureAwait(false)).FirstOrDefault();

			try
			{
				return await _apiCaller.ExecuteAsync(async token => await _apiExpense.DownloadDocument(token, id, fileName));
			}
			catch (Exception)
			{
				// Any failure during the download yields null instead of an exception, so callers
				// must check the result for null.
				return null;
			}
		}

		public async Task<IEnumerable<Gardaria.Employee.Staff.Expenses.Api.Entities.Response.ExpenseDto>> GetMyTasks(ExpensesFilterRequest expensesFilter)
		{
			return await _apiCaller.ExecuteAsync(async token => await _apiExpense.GetMyTasks(expensesFilter, token));
		}

		public async Task ChangeStatusExpenseNote(string expenseId, int status, string comment)
		{

			// The acting user is the first entry in the local user store, and its email without
			// the domain is sent as the approver or rejecter.
			var currentUser = await UserRepository.GetAll().ConfigureAwait(false);

			var user = currentUser.FirstOrDefault();

			// expenseId must be GUID text: new Guid throws FormatException when the lambda runs,
			// so nothing is sent; comment fills RejectedComments.
			await _apiCaller.ExecuteAsync(async s => await _apiExpense.ChangeStatusExpenseNote(new ExpenseApproveRejectRequest
			{
				ExpenseId = new Guid(expenseId),
				NewStatus = status,
				RejectedComments = comment,
				User = user.GetEmailWithNoDomain()
			}, s));
		}

		public async Task<string> RelaunchNotaGasto(Expense expense)
		{
			// Only the expense lines are converted for the update, and the API's string reply is
			// returned unchanged.
			var request = _expensesConverter.GetExpenseLinesToDto(expense);
			return await _apiCaller.ExecuteAsync(async token => await _apiExpense.Update(request, token));
		}

		public async Task<string> DeleteDraft(Expense expense)
		{
			// The draft is identified only by ExpenseId rendered as a string; the other fields of
			// expense are not sent.
			return await _apiCaller.ExecuteAsync(async token => await _apiExpense.DeleteDraft(expense.ExpenseId.ToString(), token));
		}

	}
}
