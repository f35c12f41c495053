/*
 * Backs an expense filter page. It takes a filter model through Prepare and edits that model in
 * place through bindable properties: status checkboxes, text fields, a date range and sort
 * pickers. Every bound property reads from or writes into InputParameter, and each setter raises
 * the notifications for the flags computed from it, such as ResetFiltersVisible and the date
 * preset flags. Prepare must run before InitializeAsync and before any property is read, because
 * nearly every getter dereferences InputParameter. Applying sets _apply and closes with the edited
 * model; any other close first resets the filters and returns the snapshot held in
 * _originalInputParameter.
 */
using FluentDateTime;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.Services.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Entities.Extensions;
using Gardaria.Employee.Staff.MVVM.IViewModels.Expenses;
using Gardaria.Employee.Staff.MVVM.Models.Expenses;
using Gardaria.Employee.Staff.MVVM.Utils;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Expenses
{
    public class ExpensesFilterViewModel : BaseStaffViewModel, IExpensesFilterViewModel, IMvxViewModel<ExpensesFilterPageModel, ExpensesFilterPageModel>
    {
        /// <summary>
        /// Baseline for non-approver users. ResetFiltersVisible compares against it and
        /// ResetFilters clones it.
        /// </summary>
        private readonly ExpensesFilterPageModel _defaultFilters = new ExpensesFilterPageModel();
        /// <summary>
        /// Baseline for approver users: a fresh model except that the Pending and PendingReview
        /// statuses are preselected.
        /// </summary>
        private readonly ExpensesFilterPageModel _defaultManagerFilters = 
            new ExpensesFilterPageModel
            {
                IsApproverUser = true,
                Status = new List<int>
                {
                    (int)ExpenseStatus.Pending,
                    (int)ExpenseStatus.PendingReview
                }
            };

        /// <summary>
        /// Snapshot taken in Prepare and replaced on every reset. Close passes it back when the
        /// page is left without applying.
        /// </summary>
        private ExpensesFilterPageModel _originalInputParameter;
        /// <summary>
        /// Only DoApplyFilter sets this. While it is false, Close resets the filters before
        /// navigating back.
        /// </summary>
        private bool _apply;
        /// <summary>
        /// Latest day selectable as the start date: the chosen end date, or today when none is set.
        /// </summary>
        private DateTime _initialMaxDateAvailable = DateTime.Today;
        /// <summary>
        /// Earliest day selectable as the end date: the chosen start date, or today when none is
        /// set.
        /// </summary>
        private DateTime _finalMinDateAvailable = DateTime.Today;
        private ExpensesFilterPageModel _inputParameter;
        private List<PickerListItem> _sortingFilterList;
        private List<PickerListItem> _sortingDirectionFilterList;

        #region Properties

        public ExpensesFilterPageModel InputParameter
        {
            get => _inputParameter;
            set => SetProperty(ref _inputParameter, value);
        }

        /// <summary>
        /// True when the current model differs from the baseline for the user's role, as judged by
        /// ExpensesFilterPageModel.Equals. Each setter that changes the model raises this again so
        /// the reset button updates.
        /// </summary>
        public bool ResetFiltersVisible =>
            IsApproverUser ? !InputParameter.Equals(_defaultManagerFilters) : !InputParameter.Equals(_defaultFilters);

        /// <summary>
        /// Each status flag reports whether its status value is in InputParameter.Status. The
        /// setter adds the value on true and removes one occurrence on false. The list stays free
        /// of duplicates only because DoToggleStatus always writes the negation of the current
        /// getter, so an add happens only when the value is absent.
        /// </summary>
        public bool IsStatusConfirmedChecked
        {
            get => InputParameter.Status.Contains((int) ExpenseStatus.Confirmed);

            protected set
            {
                if (value)
                {
                    InputParameter.Status.Add((int) ExpenseStatus.Confirmed);
                }
                else
                {
                    InputParameter.Status.Remove((int) ExpenseStatus.Confirmed);
                }

                RaisePropertiesChanged(nameof(IsStatusConfirmedChecked), nameof(ResetFiltersVisible));
            }
        }

        public bool IsStatusDeniedChecked
        {
            get => InputParameter.Status.Contains((int) ExpenseStatus.Denied);

            protected set
            {
                if (value)
                {
                    InputParameter.Status.Add((int) ExpenseStatus.Denied);
                }
                else
                {
                    InputParameter.Status.Remove((int) ExpenseStatus.Denied);
                }

                RaisePropertiesChanged(nameof(IsStatusDeniedChecked), nameof(ResetFiltersVisible));
            }
        }

        public bool IsStatusPendingChecked
        {
            get => InputParameter.Status.Contains((int) ExpenseStatus.Pending);

            protected set
            {
                if (value)
                {
                    InputParameter.Status.Add((int) ExpenseStatus.Pending);
                }
                else
                {
                    InputParameter.Status.Remove((int) ExpenseStatus.Pending);
                }

                RaisePropertiesChanged(nameof(IsStatusPendingChecked), nameof(ResetFiltersVisible));
            }
        }

        public bool IsStatusDraftChecked
        {
            get => InputParameter.Status.Contains((int) ExpenseStatus.Draft);

            protected set
            {
                if (value)
                {
                    InputParameter.Status.Add((int) ExpenseStatus.Draft);
                }
                else
                {
                    InputParameter.Status.Remove((int) ExpenseStatus.Draft);
                }

                RaisePropertiesChanged(nameof(IsStatusDraftChecked), nameof(ResetFiltersVisible));
            }
        }

        public bool IsStatusPaidChecked
        {
            get => InputParameter.Status.Contains((int) ExpenseStatus.Paid);

            protected set
            {
                if (value)
                {
                    InputParameter.Status.Add((int) ExpenseStatus.Paid);
                }
                else
                {
                    InputParameter.Status.Remove((int) ExpenseStatus.Paid);
                }

                RaisePropertiesChanged(nameof(IsStatusPaidChecked), nameof(ResetFiltersVisible));
            }
        }

        public bool IsStatusPendingReviewChecked
        {
            get => InputParameter.Status.Contains((int) ExpenseStatus.PendingReview);

            protected set
            {
                if (value)
                {
                    InputParameter.Status.Add((int) ExpenseStatus.PendingReview);
                }
                else
                {
                    InputParameter.Status.Remove((int) ExpenseStatus.PendingReview);
                }

                RaisePropertiesChanged(nameof(IsStatusPendingReviewChecked), nameof(ResetFiltersVisible));
            }
        }

        public bool IsStatusPendingPaymentChecked
        {
            get => InputParameter.Status.Contains((int) ExpenseStatus.PendingPayment);

            protected set
            {
                if (value)
                {
                    InputParameter.Status.Add((int) ExpenseStatus.PendingPayment);
                }
                else
                {
                    InputParameter.Status.Remove((int) ExpenseStatus.PendingPayment);
                }

                RaisePropertiesChanged(nameof(IsStatusPendingPaymentChecked), nameof(ResetFiltersVisible));
            }
        }

        public bool IsStatusShippingErrorChecked
        {
            get => InputParameter.Status.Contains((int) ExpenseStatus.ShippingError);

            protected set
            {
                if (value)
                {
                    InputParameter.Status.Add((int) ExpenseStatus.ShippingError);
                }
                else
                {
                    InputParameter.Status.Remove((int) ExpenseStatus.ShippingError);
                }

                RaisePropertiesChanged(nameof(IsStatusShippingErrorChecked), nameof(ResetFiltersVisible));
            }
        }

        public bool IsStatusPaymentErrorChecked
        {
            get => InputParameter.Status.Contains((int) ExpenseStatus.PaymentError);

            protected set
            {
                if (value)
                {
                    InputParameter.Status.Add((int) ExpenseStatus.PaymentError);
                }
                else
                {
                    InputParameter.Status.Remove((int) ExpenseStatus.PaymentError);
                }

                RaisePropertiesChanged(nameof(IsStatusPaymentErrorChecked), nameof(ResetFiltersVisible));
            }
        }

        public bool IsStatusCancelledChecked
        {
            get => InputParameter.Status.Contains((int) ExpenseStatus.Cancelled);

            protected set
            {
                if (value)
                {
                    InputParameter.Status.Add((int) ExpenseStatus.Cancelled);
                }
                else
                {
                    InputParameter.Status.Remove((int) ExpenseStatus.Cancelled);
                }

                RaisePropertiesChanged(nameof(IsStatusCancelledChecked), nameof(ResetFiltersVisible));
            }
        }

        /// <summary>
        /// Read from the incoming model. It picks the default baseline, the reset target and
        /// whether the Status sort option is offered.
        /// </summary>
        public bool IsApproverUser => InputParameter.IsApproverUser;

        /// <summary>
        /// True once the name holds any non-whitespace text; the EmployeeName setter raises it.
        /// </summary>
        public bool IsNameFocused => !string.IsNullOrWhiteSpace(this.EmployeeName);

        public string EmployeeName
        {
            get => InputParameter.User;
            // Writes straight into the shared model, then refreshes the focus flag,
            // ResetFiltersVisible and the date preset flags.
            set
            {
                InputParameter.User = value;
                RaisePropertiesChanged(nameof(EmployeeName), nameof(IsNameFocused), nameof(ResetFiltersVisible));

                RaiseSelectedButtons();
            }
        }

        public bool IsCecoFocused => !string.IsNullOrWhiteSpace(this.Ceco);

        /// <summary>
        /// Same pattern as EmployeeName, backed by the model's Ceco field.
        /// </summary>
        public string Ceco
        {
            get => InputParameter.Ceco;
            set
            {
                InputParameter.Ceco = value;
                RaisePropertiesChanged(nameof(Ceco), nameof(IsCecoFocused), nameof(ResetFiltersVisible));

                RaiseSelectedButtons();
            }
        }

        public bool IsNumberFocused => !string.IsNullOrWhiteSpace(this.ExpensesNumber);

        /// <summary>
        /// Same pattern as EmployeeName, backed by the model's Number field.
        /// </summary>
        public string ExpensesNumber
        {
            get => InputParameter.Number;
            set
            {
                InputParameter.Number = value;
                RaisePropertiesChanged(nameof(ExpensesNumber), nameof(IsNumberFocused), nameof(ResetFiltersVisible));

                RaiseSelectedButtons();
            }
        }

        // Dates
        public bool IsDateTodayChecked => InputParameter.From == DateTime.Today.BeginningOfDay() &&
                      InputParameter.To == DateTime.Today.EndOfDay();

        /// <summary>
        /// Like the Today flag above, each preset flag is true only when From and To exactly equal
        /// the bounds DoSelectDate writes for that preset. The bounds are recomputed from
        /// DateTime.Today on every read, so a range chosen as "Today" stops matching once the day
        /// changes.
        /// </summary>
        public bool IsDateYesterdayChecked => InputParameter.From == DateTime.Today.PreviousDay().BeginningOfDay() &&
                          InputParameter.To == DateTime.Today.PreviousDay().EndOfDay();

        public bool IsDateLastWeekChecked => InputParameter.From == DateTime.Today.Before(1.Weeks()).BeginningOfDay() &&
                          InputParameter.To == DateTime.Today.EndOfDay();

        public bool IsDateLast30DaysChecked => InputParameter.From == DateTime.Today.Before(30.Days()).BeginningOfDay() &&
                           InputParameter.To == DateTime.Today.EndOfDay();

        /// <summary>
        /// For example, on 15 May this flag is true only when From is the start of 1 May and To is
        /// the end of 31 May, as computed by the FluentDateTime helpers.
        /// </summary>
        public bool IsDateCurrentMonthChecked => InputParameter.From == DateTime.Today.BeginningOfMonth() &&
                            InputParameter.To == DateTime.Today.EndOfMonth();

        public bool IsDateLastMonthChecked => InputParameter.From == DateTime.Today.PreviousMonth().BeginningOfMonth() &&
                          InputParameter.To == DateTime.Today.PreviousMonth().EndOfMonth();

        /// <summary>
        /// True while a start date is set; InitialDate's setter raises it.
        /// </summary>
        public bool IsInitialDateFocused => InputParameter.From.HasValue;

        public bool IsFinalDateFocused => InputParameter.To.HasValue;

        /// <summary>
        /// Bound as the start picker's upper limit; FinalDate and InitializeAsync update it.
        /// </summary>
        public DateTime InitialMaxDateAvailable
        {
            get => _initialMaxDateAvailable;
            set
            {
                SetProperty(ref _initialMaxDateAvailable, value);
            }
        }

        /// <summary>
        /// Bound as the end picker's lower limit; InitialDate and InitializeAsync update it.
        /// </summary>
        public DateTime FinalMinDateAvailable
        {
            get => _finalMinDateAvailable;
            set
            {
                SetProperty(ref _finalMinDateAvailable, value);
            }
        }

        /// <summary>
        /// The setter moves the end picker's lower limit to the new start date, or back to today
        /// when cleared, before storing it, so an earlier end date cannot be picked. Example:
        /// choosing 3 March sets FinalMinDateAvailable to 3 March.
        /// </summary>
        public DateTime? InitialDate
        {
            get => InputParameter.From;

            set
            {
                FinalMinDateAvailable = value ?? DateTime.Today;
                InputParameter.From = value;
                RaisePropertiesChanged(nameof(FinalMinDateAvailable),
                        nameof(IsInitialDateFocused), nameof(InitialDate), nameof(ResetFiltersVisible));

                RaiseSelectedButtons();
            }
        }

        /// <summary>
        /// Mirrors InitialDate. A new end date becomes the start picker's upper limit, and clearing
        /// it restores today.
        /// </summary>
        public DateTime? FinalDate
        {
            get => InputParameter.To;

            set
            {
                InitialMaxDateAvailable = value ?? DateTime.Today;
                InputParameter.To = value;
                RaisePropertiesChanged(nameof(InitialMaxDateAvailable),
                        nameof(IsFinalDateFocused), nameof(FinalDate), nameof(ResetFiltersVisible));

                RaiseSelectedButtons();
            }
        }

        /// <summary>
        /// The start date has no lower limit of its own, while the end date can never go past
        /// today.
        /// </summary>
        public DateTime InitialMinDateAvailable => DateTime.MinValue;

        public DateTime FinalMaxDateAvailable => DateTime.Today;

        /// <summary>
        /// A two-year window relative to the current clock, re-evaluated on each read.
        /// </summary>
        public DateTime MinDateTime => DateTime.Now.AddMonths(-24);

        public DateTime MaxDateTime => DateTime.Now;

        public List<PickerListItem> SortingFilterList
        {
            get => _sortingFilterList;
            set => SetProperty(ref _sortingFilterList, value);
        }

        public List<PickerListItem> SortingDirectionFilterList
        {
            get => _sortingDirectionFilterList;
            set => SetProperty(ref _sortingDirectionFilterList, value);
        }

        /// <summary>
        /// Reads and writes the model's SortBy. InitializeAsync and ResetFilters replace it with
        /// the matching entry of SortingFilterList.
        /// </summary>
        public PickerListItem SortSelected
        {
            get => InputParameter.SortBy;
            set
            {
                InputParameter.SortBy = value;
                RaisePropertiesChanged(nameof(SortSelected), nameof(ResetFiltersVisible));
            }
        }

        public PickerListItem SortDirectionSelected
        {
            get => InputParameter.SortDirection;
            set
            {
                InputParameter.SortDirection = value;
                RaisePropertiesChanged(nameof(SortDirectionSelected), nameof(ResetFiltersVisible));
            }
        }

        #endregion

        #region Commands
        /// <summary>
        /// Each command property builds a new command on every read. CanExecute is false for all of
        /// them while IsBusy. The two parameterised commands also require the parameter to be a
        /// member name of their enum.
        /// </summary>
        public IMvxCommand<string> CmdToggleStatus =>
            new MvxCommand<string>(DoToggleStatus, CanToggleStatus);

        public IMvxCommand<string> CmdSelectDate =>
            new MvxCommand<string>(DoSelectDate, CanSelectDate);

        public IMvxCommand CmdClearInitialDate => new MvxCommand(ClearInitialDate, () => !IsBusy);

        public IMvxCommand CmdClearFinalDate => new MvxCommand(ClearFinalDate, () => !IsBusy);

        public IMvxAsyncCommand CmdResetFilters => new MvxAsyncCommand(ResetFilters, () => !IsBusy);

        public IMvxAsyncCommand CmdApplyFilter => new MvxAsyncCommand(DoApplyFilter, () => !IsBusy);

        #endregion

        #region MvxViewModelResult

        /// <summary>
        /// Keeps the incoming model itself as the editing target, so edits go to the caller's
        /// instance. A DeepClone of it is held as the value to return when closing without
        /// applying.
        /// </summary>
        public void Prepare(ExpensesFilterPageModel parameter)
        {
            this._inputParameter = parameter;
            this._originalInputParameter = Util.DeepClone(parameter);
        }

        public override Task InitializeAsync()
        {
            // Restores the picker limits from an existing range. When only one bound is set, the
            // other limit falls back to today. Example: From 3 March with no To gives an end
            // minimum of 3 March and a start maximum of today.
            if (_inputParameter.From != null || _inputParameter.To != null)
            {
                FinalMinDateAvailable = InitialDate ?? DateTime.Today;
                InitialMaxDateAvailable = FinalDate ?? DateTime.Today;
            }

            // Non-approvers do not get the Status sort option.
            SortingFilterList = IsApproverUser ? Util.GetPickerListItems<ExpensesSortType>() :
                Util.GetPickerListItems<ExpensesSortType>().Where(x => !x.Value.EqualTo((int)ExpensesSortType.Status)).ToList();
            SortingDirectionFilterList = Util.GetPickerListItems<SortDirection>();

            // A non-blank incoming sort is swapped for the item with the same value from the
            // picker list, so the selection is an element of the shown list. FirstOrDefault yields
            // null when nothing matches, for example a Status sort for a non-approver.
            SortSelected = InputParameter.SortBy.IsBlank() ? InputParameter.SortBy : SortingFilterList
                .FirstOrDefault(x => x.Value.Equals(InputParameter.SortBy.Value));
            SortDirectionSelected = InputParameter.SortDirection.IsBlank() ? InputParameter.SortDirection :
                SortingDirectionFilterList.FirstOrDefault(x => x.Value.Equals(InputParameter.SortDirection.Value));

            // Raised once after setup because the sort setters above have written to the model.
            RaisePropertiesChanged(nameof(ResetFiltersVisible));

            return Task.CompletedTask;
        }

        /// <summary>
        /// Back navigation closes with the snapshot field's value as read here. The reset inside
        /// Close replaces the field afterwards, but it does not change the argument already passed.
        /// </summary>
        protected override Task DoCloseAsync()
        {
            return Close(_originalInputParameter);
        }

        /// <summary>
        /// Unless a filter was applied, the view model is reset first; then the navigation service
        /// closes the page with the given result.
        /// </summary>
        public async Task<bool> Close(ExpensesFilterPageModel result)
        {
            if (!_apply)
            {
                await ResetFilters();
            }

            return await _navigationService.Close(this, result);
        }

        #endregion

        #region Events

        private void DoToggleStatus(string status)
        {
            // Enum.Parse throws on a string that is not a member; CanToggleStatus keeps such
            // strings from reaching this method. A member with no case below does nothing.
            switch ((ExpenseStatus)Enum.Parse(typeof(ExpenseStatus), status))
            {
                case ExpenseStatus.Confirmed:
                    IsStatusConfirmedChecked = !IsStatusConfirmedChecked;
                    break;
                case ExpenseStatus.Paid:
                    IsStatusPaidChecked = !IsStatusPaidChecked;
                    break;
                case ExpenseStatus.Draft:
                    IsStatusDraftChecked = !IsStatusDraftChecked;
                    break;
                case ExpenseStatus.Pending:
                    IsStatusPendingChecked = !IsStatusPendingChecked;
                    break;
                case ExpenseStatus.PendingPayment:
                    IsStatusPendingPaymentChecked = !IsStatusPendingPaymentChecked;
                    break;
                case ExpenseStatus.PendingReview:
                    IsStatusPendingReviewChecked = !IsStatusPendingReviewChecked;
                    break;
                case ExpenseStatus.Denied:
                    IsStatusDeniedChecked = !IsStatusDeniedChecked;
                    break;
                case ExpenseStatus.ShippingError:
                    IsStatusShippingErrorChecked = !IsStatusShippingErrorChecked;
                    break;
                case ExpenseStatus.PaymentError:
                    IsStatusPaymentErrorChecked = !IsStatusPaymentErrorChecked;
                    break;
                case ExpenseStatus.Cancelled:
                    IsStatusCancelledChecked = !IsStatusCancelledChecked;
                    break;
            }
        }

        /// <summary>
        /// Inside Task.Run, InputParameter is swapped for a clone of the role's baseline and marked
        /// as needing application. A clone of that becomes the new snapshot, so a later back
        /// navigation returns the reset filters. Dates are then cleared, sort items are matched
        /// again, and every status, text and sort property is raised because the whole model was
        /// replaced.
        /// </summary>
        private async Task ResetFilters()
        {
            await Task.Run(() =>
            {
                InputParameter = IsApproverUser ? Util.DeepClone(_defaultManagerFilters) : Util.DeepClone(_defaultFilters);
                InputParameter.NeedToApplyFilters = true;
                _originalInputParameter = Util.DeepClone(InputParameter);

                ResetDateSelectionButtons();

                // Depends on the picker lists built in InitializeAsync; an item whose value
                // matches nothing becomes null.
                SortSelected = SortingFilterList.FirstOrDefault(x => x.Value.Equals(InputParameter.SortBy.Value));
                SortDirectionSelected = SortingDirectionFilterList.FirstOrDefault(x => x.Value.Equals(InputParameter.SortDirection.Value));

                RaiseSelectedStatusButtons();
                RaisePropertiesChanged(nameof(SortSelected), nameof(EmployeeName), nameof(Ceco), nameof(ExpensesNumber),
                    nameof(SortDirectionSelected), nameof(ResetFiltersVisible));
            });
        }

        /// <summary>
        /// _apply must be set before Close, or Close would reset the very filters it is about to
        /// return.
        /// </summary>
        private async Task DoApplyFilter()
        {
            _apply = true;

            InputParameter.Sanitize();

            // Marks the returned model as one the caller should apply.
            InputParameter.NeedToApplyFilters = _apply;
            await Close(InputParameter);
        }

        #endregion

        #region Private Methods

        private bool CanToggleStatus(string status)
        {
            // The check builds member names from the enum values, so a numeric string such as "1"
            // fails it even though Enum.Parse would accept it.
            var allStatus = Enum.GetValues(typeof(ExpenseStatus))
                .Cast<ExpenseStatus>()
                .Select(v => v.ToString());

            return allStatus.Contains(status) && !IsBusy;
        }

        private void DoSelectDate(string datesFilter)
        {

            // Each preset sets the start date first, then the end date, and each setter moves the
            // opposite picker limit. Unlike SetDates, no ordering check runs here.
            switch (datesFilter)
            {
                case nameof(DatesFilter.Today):
                    InitialDate = DateTime.Today.BeginningOfDay();
                    FinalDate = DateTime.Today.EndOfDay();
                    break;
                case nameof(DatesFilter.Yesterday):
                    InitialDate = DateTime.Today.PreviousDay().BeginningOfDay();
                    FinalDate = DateTime.Today.PreviousDay().EndOfDay();
                    break;
                case nameof(DatesFilter.LastWeek):
                    InitialDate = DateTime.Today.Before(1.Weeks()).BeginningOfDay();
                    FinalDate = DateTime.Today.EndOfDay();
                    break;
                case nameof(DatesFilter.LastThirtyDays):
                    InitialDate = DateTime.Today.Before(30.Days()).BeginningOfDay();
                    FinalDate = DateTime.Today.EndOfDay();
                    break;
                case nameof(DatesFilter.ThisMonth):
                    InitialDate = DateTime.Today.BeginningOfMonth();
                    FinalDate = DateTime.Today.EndOfMonth();
                    break;
                case nameof(DatesFilter.LastMonth):
                    InitialDate = DateTime.Today.PreviousMonth().BeginningOfMonth();
                    FinalDate = DateTime.Today.PreviousMonth().EndOfMonth();
                    break;
                // Any other DatesFilter name falls back to today, from midnight to the end of the
                // day.
                default:
                    InitialDate = DateTime.Today;
                    FinalDate = DateTime.Today.EndOfDay();
                    break;
            }
        }

        private bool CanSelectDate(string date)
        {
            // Accepts only member names of DatesFilter; the Select returns each name unchanged.
            var allStatus = Enum.GetNames(typeof(DatesFilter))
                .Select(v => v.ToString());

            return allStatus.Contains(date) && !IsBusy;
        }

        private void ClearInitialDate()
        {
            SetDates(null, InputParameter.To);
        }

        private void ClearFinalDate()
        {
            SetDates(InputParameter.From, null);
        }

        /// <summary>
        /// After validation, passing the current values unchanged clears both dates. For example,
        /// clearing a start date that is already empty also clears the end date. Otherwise only a
        /// bound that is empty or differs is written through its property, so its limit and flags
        /// update. Example: From 5 May and To 10 May, then ClearFinalDate, keeps the start and sets
        /// FinalDate to null, which puts InitialMaxDateAvailable back to today.
        /// </summary>
        private void SetDates(DateTime? initialDate, DateTime? finalDate)
        {
            if (ValidateInputDates(initialDate, finalDate))
            {
                if (InputParameter.From.Equals(initialDate) && InputParameter.To.Equals(finalDate))
                {
                    ResetDateSelectionButtons();
                }
                else
                {
                    if (!InputParameter.From.HasValue || !InputParameter.From.Equals(initialDate))
                    {
                        InitialDate = initialDate;
                    }
                    
                    if (!InputParameter.To.HasValue || !InputParameter.To.Equals(finalDate))
                    {
                        FinalDate = finalDate;
                    }
                }
            }
        }

        /// <summary>
        /// Returns false only when both bounds are set and the start is after the end. The
        /// exception is thrown and caught here so the error goes through ProcessException instead
        /// of escaping the command.
        /// </summary>
        private bool ValidateInputDates(DateTime? initialDate, DateTime? finalDate)
        {
            try
            {
                if (initialDate != null && finalDate != null && initialDate.Value > finalDate.Value)
                {
                    throw new ArgumentException("inValidateInputDates initialDate or finalDate");
                }

                return true;
            }
            catch (Exception ex)
            {
                ProcessException(ex);
                return false;
            }
        }

        /// <summary>
        /// Sets both limits to today, then clears both dates through their setters, which set the
        /// limits to today again and raise the date notifications.
        /// </summary>
        private void ResetDateSelectionButtons()
        {
            this.FinalMinDateAvailable = DateTime.Today;
            this.InitialMaxDateAvailable = DateTime.Today;

            this.InitialDate = null;
            this.FinalDate = null;

            RaiseSelectedButtons();
        }

        /// <summary>
        /// The preset flags are computed, so they must be raised whenever From or To changes.
        /// </summary>
        private void RaiseSelectedButtons()
        {
            RaisePropertiesChanged(nameof(IsDateTodayChecked), nameof(IsDateYesterdayChecked), nameof(IsDateLastWeekChecked),
                nameof(IsDateLast30DaysChecked), nameof(IsDateCurrentMonthChecked), nameof(IsDateLastMonthChecked));
        }

        /// <summary>
        /// Raised after a reset because the whole Status list was replaced rather than toggled one
        /// entry at a time.
        /// </summary>
        private void RaiseSelectedStatusButtons()
        {
            RaisePropertiesChanged(nameof(IsStatusConfirmedChecked), nameof(IsStatusPaidChecked),
                nameof(IsStatusDraftChecked), nameof(IsStatusDeniedChecked),
                nameof(IsStatusPaymentErrorChecked), nameof(IsStatusShippingErrorChecked),
                nameof(IsStatusPendingChecked), nameof(IsStatusPendingPaymentChecked),
                nameof(IsStatusPendingReviewChecked), nameof(IsStatusCancelledChecked));
        }

        #endregion
    }
}
