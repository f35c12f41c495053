/*
 * Contract for filtering holidays. It receives its state as a HolidaysFilterPageModel input
 * parameter and hands a model back through Close. Six status flags are settable, and the employee
 * name and holiday number fields each have a focus flag. Preset date ranges are read-only flags
 * switched by string commands, custom dates are bounded by min/max pairs, and two picker lists
 * supply the sort field and the sort direction.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Services.Models;
using Gardaria.Employee.Staff.MVVM.Models.Holidays;

namespace Gardaria.Employee.Staff.MVVM.IViewModels.Holidays
{
    public interface IHolidaysFilterViewModel
    {
        HolidaysFilterPageModel InputParameter { get; set; }

        bool ResetFiltersVisible { get; }

        bool HolidaysPendingStatus { get; set; }
        bool HolidaysApprovedStatus { get; set; }
        bool HolidaysDeniedStatus { get; set; }
        bool HolidaysPendingCancellationStatus { get; set; }
        bool HolidaysCanceledStatus { get; set; }
        bool HolidaysCancellationRejectedStatus { get; set; }

        bool IsApproverUser { get; }
        bool IsNameFocused { get; }
        string EmployeeName { get; set; }
        bool IsNumberFocused { get; }
        string HolidayNumber { get; set; }

        bool IsDateTodayChecked { get; }
        bool IsDateYesterdayChecked { get; }
        bool IsDateLastWeekChecked { get; }
        bool IsDateLast30DaysChecked { get; }
        bool IsDateCurrentMonthChecked { get; }
        bool IsDateLastMonthChecked { get; }

        bool IsInitialDateFocused { get; }
        bool IsFinalDateFocused { get; }

        /// <summary>
        /// Only the inner bounds, InitialMaxDateAvailable and FinalMinDateAvailable, are settable;
        /// the outer bounds, MinDateTime and MaxDateTime are get-only.
        /// </summary>
        DateTime InitialMaxDateAvailable { get; set; }
        DateTime FinalMinDateAvailable { get; set; }

        DateTime? InitialDate { get; set; }
        DateTime? FinalDate { get; set; }

        DateTime InitialMinDateAvailable { get; }
        DateTime FinalMaxDateAvailable { get; }

        DateTime MinDateTime { get; }
        DateTime MaxDateTime { get; }

        List<PickerListItem> SortingFilterList { get; set; }
        List<PickerListItem> SortingDirectionFilterList { get; set; }

        /// <summary>
        /// These hold the PickerListItem chosen from SortingFilterList and
        /// SortingDirectionFilterList.
        /// </summary>
        PickerListItem SortSelected { get; set; }
        PickerListItem SortDirectionSelected { get; set; }

        IMvxCommand<string> CmdToggleStatus { get; }
        IMvxCommand<string> CmdSelectDate { get; }
        IMvxCommand CmdClearInitialDate { get; }
        IMvxCommand CmdClearFinalDate { get; }

        IMvxAsyncCommand CmdResetFilters { get; }
        IMvxAsyncCommand CmdApplyFilter { get; }

        /// <summary>
        /// Close takes the filter model as its result and reports the outcome as a bool.
        /// </summary>
        Task<bool> Close(HolidaysFilterPageModel result);
    }
}
