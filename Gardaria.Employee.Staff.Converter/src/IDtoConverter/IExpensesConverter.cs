/*
 * Declares the conversions between the expenses API's DTOs and the staff models: expense DTOs to
 * Expense objects, singly or as a list, an Expense back to an ExpenseDto or a SaveExpenseDto, and
 * attachment DTOs to AdjuntoModel.
 */
using System.Collections.Generic;
using Gardaria.Employee.Staff.Entities.DataModel;
using Gardaria.Employee.Staff.Entities.Models;
using Gardaria.Employee.Staff.Expenses.Api.Entities.Request;
using Gardaria.Employee.Staff.Expenses.Api.Entities.Response;

namespace Gardaria.Employee.Staff.Converter.IDtoConverter
{
    public interface IExpensesConverter
    {
        List<Expense> GetExpensesFromDto(ExpenseDto[] expenses);

        ExpenseDto GetExpenseLinesToDto(Expense expense);

        SaveExpenseDto GetSaveExpenseToDto(Expense expense);

        Expense GetExpenseFromDto(ExpenseDto e);

        AdjuntoModel GetAttachmentFromDto(ExpenseAttachmentDto e);

        List<AdjuntoModel> GetAttachmentsFromDto(IEnumerable<ExpenseAttachmentDto> e);
    }
}
