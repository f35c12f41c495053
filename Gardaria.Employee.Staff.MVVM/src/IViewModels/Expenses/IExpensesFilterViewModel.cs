/*
 * Contract for filtering the expense list. Status and preset date-range toggles are read-only
 * flags that change only through the string-parameter commands. A custom range is bound through
 * nullable InitialDate and FinalDate, each with its own picker bounds, and there is also an
 * employee name field with a focus flag.
 */
using MvvmCross.Commands;
using System;
using Gardaria.Employee.Staff.MVVM.Models.Holidays;

namespace Gardaria.Employee.Staff.MVVM.IViewModels.Expenses
{
    public interface IExpensesFilterViewModel
    {
        bool IsStatusConfirmedChecked { get; }
        bool IsStatusDeniedChecked { get; }
        bool IsStatusPendingChecked { get; }
        bool IsStatusDraftChecked { get; }

        bool IsDateTodayChecked { get; }
        bool IsDateYesterdayChecked { get; }
        bool IsDateLastWeekChecked { get; }
        bool IsDateLast30DaysChecked { get; }
        bool IsDateCurrentMonthChecked { get; }
        bool IsDateLastMonthChecked { get; }
        bool IsApproverUser { get; }

        bool IsInitialDateFocused { get; }
        bool IsFinalDateFocused { get; }

        bool IsNameFocused { get; }

        DateTime InitialMinDateAvailable { get; }
        /// <summary>
        /// Of the four picker bounds, only the inner two, InitialMaxDateAvailable and
        /// FinalMinDateAvailable, have setters; the outer two are get-only.
        /// </summary>
        DateTime InitialMaxDateAvailable { get; set; }
        DateTime FinalMaxDateAvailable { get; }
        DateTime FinalMinDateAvailable { get; set; }

        DateTime? InitialDate { get; set; }
        DateTime? FinalDate { get; set; }

        DateTime MinDateTime { get; }
        DateTime MaxDateTime { get; }

        string EmployeeName { get; set; }

        IMvxCommand<string> CmdToggleStatus { get; }
        IMvxCommand<string> CmdSelectDate { get; }
        IMvxCommand CmdClearInitialDate { get; }
        IMvxCommand CmdClearFinalDate { get; }

        /// <summary>
        /// Reset and apply are async, while the toggles and the date clears are synchronous.
        /// </summary>
        IMvxAsyncCommand CmdResetFilters { get; }
        IMvxAsyncCommand CmdApplyFilter { get; }
    }
}
