/*
 * Contract for editing one expense line. Reason, cost and date are wrapped in ValidatableObject
 * instead of being exposed as bare values, the date picker is bounded by MinDateAvailable and
 * MaxDateAvailable, and saving and choosing a reason run as async commands.
 */
using MvvmCross.Commands;
using System;
using Gardaria.Employee.Services.Validation;
using Gardaria.Employee.Staff.Entities.DataModel;
using Gardaria.Employee.Staff.Entities.Models;

namespace Gardaria.Employee.Staff.MVVM.IViewModels.Expenses
{
    public interface IExpensesLineViewModel
    {
        bool IsCostEditable { get; set; }
        bool IsDateFocused { get; set; }
        bool IsButtonEnabled { get; }

        string MenuTitle { get; set; }

        ValidatableObject<string> Reason { get; set; }
        ValidatableObject<string> Cost { get; set; }

        ValidatableObject<DateTime?> Date { get; set; }

        DateTime MinDateAvailable { get; }
        DateTime MaxDateAvailable { get; }

        IMvxAsyncCommand CmdSaveLine { get; }
        IMvxAsyncCommand CmdDoReason { get; }
    }
}
