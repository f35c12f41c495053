/*
 * Contract for the uniformity orders filter page. It takes an OrdersFilterPageModel as input and
 * exposes four status toggles, six preset date ranges and a custom range with bounds for each
 * picker. It also holds sorting lists and returns a result through Close. Commands toggle a status
 * or pick a preset by string key, clear either date, reset or apply.
 */
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Services.Models;
using Gardaria.Employee.Staff.MVVM.Models.Uniformity;

namespace Gardaria.Employee.Staff.MVVM.IViewModels.Uniformity
{
    public interface IUniformityFilterViewModel
    {
        OrdersFilterPageModel InputParameter { get; set; }
        /// <summary>
        /// Read-only, so the implementation decides when the reset option shows.
        /// </summary>
        bool ResetFiltersVisible { get; }
        bool OrderInProgressStatus { get; set; }
        bool OrderCancelledStatus { get; set; }
        bool OrderDeliveredStatus { get; set; }
        bool OrderExpiredStatus { get; set; }
        /// <summary>
        /// Each preset has its own read-only checked flag, one per preset range.
        /// </summary>
        bool IsDateTodayChecked { get; }
        bool IsDateYesterdayChecked { get; }
        bool IsDateLastWeekChecked { get; }
        bool IsDateLast30DaysChecked { get; }
        bool IsDateCurrentMonthChecked { get; }
        bool IsDateLastMonthChecked { get; }
        bool IsInitialDateFocused { get; }
        bool IsFinalDateFocused { get; }
        /// <summary>
        /// InitialMaxDateAvailable and FinalMinDateAvailable are settable, while the opposite
        /// bounds and MinDateTime and MaxDateTime are read-only.
        /// </summary>
        DateTime InitialMaxDateAvailable { get; set; }
        DateTime FinalMinDateAvailable { get; set; }
        /// <summary>
        /// Both ends are nullable, so either may be empty.
        /// </summary>
        DateTime? InitialDate { get; set; }
        DateTime? FinalDate { get; set; }
        DateTime InitialMinDateAvailable { get; }
        DateTime FinalMaxDateAvailable { get; }
        DateTime MinDateTime { get; }
        DateTime MaxDateTime { get; }
        List<PickerListItem> SortingFilterList { get; set; }
        List<PickerListItem> SortingDirectionFilterList { get; set; }
        PickerListItem SortSelected { get; set; }
        PickerListItem SortDirectionSelected { get; set; }
        /// <summary>
        /// Status and date presets are chosen by a string parameter rather than an enum.
        /// </summary>
        IMvxCommand<string> CmdToggleStatus { get; }
        IMvxCommand<string> CmdSelectDate { get; }
        IMvxCommand CmdClearInitialDate { get; }
        IMvxCommand CmdClearFinalDate { get; }
        IMvxAsyncCommand CmdResetFilters { get; }
        IMvxAsyncCommand CmdApplyFilter { get; }
        /// <summary>
        /// Takes the filter model to hand back and returns a Task&lt;bool&gt;.
        /// </summary>
        Task<bool> Close(OrdersFilterPageModel result);
    }
}
