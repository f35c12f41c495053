/*
 * Backs a filter page for uniform orders. Prepare hands it an OrdersFilterPageModel, which it
 * edits in place through bound status toggles, date range properties and sort pickers. Prepare
 * must run before InitializeAsync and before any binding, because nearly every property
 * dereferences InputParameter. Status toggles add or remove integer status codes in
 * InputParameter.Status. Date setters also move the opposite picker's limit. Applying sanitizes
 * the edited model and returns it with NeedToApplyFilters set. Any other close first resets the
 * filters and returns the most recent snapshot instead.
 */
using FluentDate;
using FluentDateTime;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.Services.Models;
using Gardaria.Employee.Staff.Entities;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Entities.Extensions;
using Gardaria.Employee.Staff.MVVM.Models.Uniformity;
using Gardaria.Employee.Staff.MVVM.Utils;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;
using Gardaria.Employee.Staff.Resources;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Uniformity.Orders
{
    public class UniformityOrdersFilterViewModel : BaseStaffViewModel, IViewModels.Uniformity.IUniformityFilterViewModel, IMvxViewModel<OrdersFilterPageModel, OrdersFilterPageModel>
    {
        /// <summary>
        /// Template compared against InputParameter in ResetFiltersVisible and cloned by
        /// ResetFilters when the current model is not a pilot one.
        /// </summary>
        private readonly OrdersFilterPageModel _defaultFilters = new OrdersFilterPageModel();

        /// <summary>
        /// Template cloned by ResetFilters when the current model has IsPilot set, so a reset keeps
        /// the pilot flag.
        /// </summary>
        private readonly OrdersFilterPageModel _defaultPilotFilters = new OrdersFilterPageModel
                                                                      {
                                                                          IsPilot = true
                                                                      };

        /// <summary>
        /// Holds the DeepClone result taken in Prepare and replaced in ResetFilters; DoCloseAsync
        /// returns whatever it holds at close time.
        /// </summary>
        private OrdersFilterPageModel _originalInputParameter;

        /// <summary>
        /// Set only in DoApplyFilter and never cleared. Close reads it to decide whether to reset
        /// the filters before navigating back.
        /// </summary>
        private bool _apply;

        private OrdersFilterPageModel _inputParameter;

        /// <summary>
        /// Replaced by Prepare and by ResetFilters. Its setter raises only its own name, so every
        /// derived property must be raised explicitly after a replacement.
        /// </summary>
        public OrdersFilterPageModel InputParameter
        {
            get => _inputParameter;
            set => SetProperty(ref _inputParameter, value);
        }

        /// <summary>
        /// Computed on each read. Every setter that changes a filter raises it by name, because
        /// nothing else tells the view it changed.
        /// </summary>
        public bool ResetFiltersVisible => !InputParameter.Equals(_defaultFilters);

        public bool IsPilot => InputParameter.IsPilot;

        /// <summary>
        /// Each status flag is a view over InputParameter.Status. The setter adds without checking
        /// Contains; DoToggleStatus only ever assigns the negation, so through that path a code is
        /// added only when absent.
        /// </summary>
        public bool OrderInProgressStatus
        {
            get => InputParameter.Status.Contains((int)OrderStatus.InProgress);
            set
            {
                if (value)
                {
                    InputParameter.Status.Add((int)OrderStatus.InProgress);
                }
                else
                {
                    InputParameter.Status.Remove((int)OrderStatus.InProgress);
                }

                // SetProperty is not used because the value lives in the list, so both this name
                // and ResetFiltersVisible are raised by hand.
                RaisePropertiesChanged(new[]
                                       {
                                           nameof(OrderInProgressStatus),
                                           nameof(ResetFiltersVisible)
                                       });
            }
        }

        public bool OrderCancelledStatus
        {
            get => InputParameter.Status.Contains((int)OrderStatus.Cancelled);
            set
            {
                if (value)
                {
                    InputParameter.Status.Add((int)OrderStatus.Cancelled);
                }
                else
                {
                    InputParameter.Status.Remove((int)OrderStatus.Cancelled);
                }

                RaisePropertiesChanged(new[]
                                       {
                                           nameof(OrderCancelledStatus),
                                           nameof(ResetFiltersVisible)
                                       });
            }
        }

        public bool OrderDeliveredStatus
        {
            get => InputParameter.Status.Contains((int)OrderStatus.Delivered);
            set
            {
                if (value)
                {
                    InputParameter.Status.Add((int)OrderStatus.Delivered);
                }
                else
                {
                    InputParameter.Status.Remove((int)OrderStatus.Delivered);
                }

                RaisePropertiesChanged(new[]
                                       {
                                           nameof(OrderDeliveredStatus),
                                           nameof(ResetFiltersVisible)
                                       });
            }
        }

        public bool OrderExpiredStatus
        {
            get => InputParameter.Status.Contains((int)OrderStatus.Expired);
            set
            {
                if (value)
                {
                    InputParameter.Status.Add((int)OrderStatus.Expired);
                }
                else
                {
                    InputParameter.Status.Remove((int)OrderStatus.Expired);
                }

                RaisePropertiesChanged(new[]
                                       {
                                           nameof(OrderExpiredStatus),
                                           nameof(ResetFiltersVisible)
                                       });
            }
        }

        public bool OrderCreatedStatus
        {
            get => InputParameter.Status.Contains((int)OrderStatus.Created);
            set
            {
                if (value)
                {
                    InputParameter.Status.Add((int)OrderStatus.Created);
                }
                else
                {
                    InputParameter.Status.Remove((int)OrderStatus.Created);
                }

                RaisePropertiesChanged(new[]
                                       {
                                           nameof(OrderCreatedStatus),
                                           nameof(ResetFiltersVisible)
                                       });
            }
        }

        public bool OrderPendingShippingStatus
        {
            get => InputParameter.Status.Contains((int)OrderStatus.PendingShipping);
            set
            {
                if (value)
                {
                    InputParameter.Status.Add((int)OrderStatus.PendingShipping);
                }
                else
                {
                    InputParameter.Status.Remove((int)OrderStatus.PendingShipping);
                }

                RaisePropertiesChanged(new[]
                                       {
                                           nameof(OrderPendingShippingStatus),
                                           nameof(ResetFiltersVisible)
                                       });
            }
        }

        /// <summary>
        /// Maps to OrderStatus.PickUp; the property name differs from the enum member name.
        /// </summary>
        public bool OrderPickUpOnBaseStatus
        {
            get => InputParameter.Status.Contains((int)OrderStatus.PickUp);
            set
            {
                if (value)
                {
                    InputParameter.Status.Add((int)OrderStatus.PickUp);
                }
                else
                {
                    InputParameter.Status.Remove((int)OrderStatus.PickUp);
                }

                RaisePropertiesChanged(new[]
                                       {
                                           nameof(OrderPickUpOnBaseStatus),
                                           nameof(ResetFiltersVisible)
                                       });
            }
        }

        /// <summary>
        /// Maps to OrderStatus.DeliveredHome; the property name differs from the enum member name.
        /// </summary>
        public bool OrderSentHomeStatus
        {
            get => InputParameter.Status.Contains((int)OrderStatus.DeliveredHome);
            set
            {
                if (value)
                {
                    InputParameter.Status.Add((int)OrderStatus.DeliveredHome);
                }
                else
                {
                    InputParameter.Status.Remove((int)OrderStatus.DeliveredHome);
                }

                RaisePropertiesChanged(new[]
                                       {
                                           nameof(OrderSentHomeStatus),
                                           nameof(ResetFiltersVisible)
                                       });
            }
        }

        /// <summary>
        /// A preset button is checked only when both bounds equal its computed values exactly. For
        /// example, FromDate must be today at 00:00 and ToDate today's EndOfDay value.
        /// </summary>
        public bool IsDateTodayChecked =>
            InputParameter.FromDate == DateTime.Today.BeginningOfDay() &&
            InputParameter.ToDate == DateTime.Today.EndOfDay();

        public bool IsDateYesterdayChecked =>
            InputParameter.FromDate == DateTime.Today.PreviousDay().BeginningOfDay() &&
            InputParameter.ToDate == DateTime.Today.PreviousDay().EndOfDay();

        /// <summary>
        /// If today is the 10th, this is true only for FromDate on the 3rd at 00:00 and ToDate on
        /// the 10th at end of day.
        /// </summary>
        public bool IsDateLastWeekChecked =>
            InputParameter.FromDate == 1.Weeks().Before(DateTime.Today).BeginningOfDay() &&
            InputParameter.ToDate == DateTime.Today.EndOfDay();

        /// <summary>
        /// If today is March 31, FromDate must be March 1 at 00:00, which is 30 days before today.
        /// </summary>
        public bool IsDateLast30DaysChecked =>
            InputParameter.FromDate == 30.Days().Before(DateTime.Today).BeginningOfDay() &&
            InputParameter.ToDate == DateTime.Today.EndOfDay();

        /// <summary>
        /// The range runs to the end of the current month, so it includes days after today.
        /// </summary>
        public bool IsDateCurrentMonthChecked =>
            InputParameter.FromDate == DateTime.Today.BeginningOfMonth() &&
            InputParameter.ToDate == DateTime.Today.EndOfMonth();

        public bool IsDateLastMonthChecked =>
            InputParameter.FromDate == DateTime.Today.PreviousMonth().BeginningOfMonth() &&
            InputParameter.ToDate == DateTime.Today.PreviousMonth().EndOfMonth();

        /// <summary>
        /// True whenever FromDate has any value, whether typed in or set by a preset.
        /// </summary>
        public bool IsInitialDateFocused => InputParameter.FromDate.HasValue;

        public bool IsFinalDateFocused => InputParameter.ToDate.HasValue;

        /// <summary>
        /// Upper limit for the initial-date picker. It follows FinalDate, and falls back to today
        /// when FinalDate is null.
        /// </summary>
        private DateTime _initialMaxDateAvailable = DateTime.Today;
        public DateTime InitialMaxDateAvailable
        {
            get => _initialMaxDateAvailable;
            set => SetProperty(ref _initialMaxDateAvailable, value);
        }

        /// <summary>
        /// Lower limit for the final-date picker. It follows InitialDate, and falls back to today
        /// when InitialDate is null.
        /// </summary>
        private DateTime _finalMinDateAvailable = DateTime.Today;
        public DateTime FinalMinDateAvailable
        {
            get => _finalMinDateAvailable;
            set => SetProperty(ref _finalMinDateAvailable, value);
        }

        /// <summary>
        /// The setter first moves the final picker's lower limit to the new value, or to today on
        /// null, then stores the date. Every preset flag depends on both bounds, so they are all
        /// re-raised.
        /// </summary>
        public DateTime? InitialDate
        {
            get => InputParameter.FromDate;
            set
            {
                FinalMinDateAvailable = value ?? DateTime.Today;
                InputParameter.FromDate = value;

                RaisePropertiesChanged(new[]
                                       {
                                           nameof(FinalMinDateAvailable),
                                           nameof(IsInitialDateFocused),
                                           nameof(InitialDate),
                                           nameof(ResetFiltersVisible)
                                       });
                RaiseSelectedButtons();
            }
        }

        /// <summary>
        /// Mirror of InitialDate: the value, or today on null, becomes the initial picker's upper
        /// limit before ToDate is stored.
        /// </summary>
        public DateTime? FinalDate
        {
            get => InputParameter.ToDate;
            set
            {
                InitialMaxDateAvailable = value ?? DateTime.Today;
                InputParameter.ToDate = value;

                RaisePropertiesChanged(new[]
                                       {
                                           nameof(InitialMaxDateAvailable),
                                           nameof(IsFinalDateFocused),
                                           nameof(FinalDate),
                                           nameof(ResetFiltersVisible)
                                       });
                RaiseSelectedButtons();
            }
        }

        public DateTime InitialMinDateAvailable => DateTime.MinValue;

        public DateTime FinalMaxDateAvailable => DateTime.MaxValue;

        /// <summary>
        /// Evaluated on each read: 24 months before the current moment, including the time of day.
        /// </summary>
        public DateTime MinDateTime => DateTime.Now.AddMonths(-24);

        public DateTime MaxDateTime => DateTime.Now;

        private List<PickerListItem> _sortingFilterList;
        public List<PickerListItem> SortingFilterList
        {
            get => _sortingFilterList;
            set => SetProperty(ref _sortingFilterList, value);
        }

        private List<PickerListItem> _sortingDirectionFilterList;
        public List<PickerListItem> SortingDirectionFilterList
        {
            get => _sortingDirectionFilterList;
            set => SetProperty(ref _sortingDirectionFilterList, value);
        }

        /// <summary>
        /// Writes straight to InputParameter.SortBy with no equality check, so assigning the same
        /// item still raises both names.
        /// </summary>
        public PickerListItem SortSelected
        {
            get => InputParameter.SortBy;
            set
            {
                InputParameter.SortBy = value;
                RaisePropertiesChanged(new[]
                                       {
                                           nameof(SortSelected),
                                           nameof(ResetFiltersVisible)
                                       });
            }
        }

        public PickerListItem SortDirectionSelected
        {
            get => InputParameter.SortDirection;
            set
            {
                InputParameter.SortDirection = value;
                RaisePropertiesChanged(new[]
                                       {
                                           nameof(SortDirectionSelected),
                                           nameof(ResetFiltersVisible)
                                       });
            }
        }

        /// <summary>
        /// Each read of a command property builds a new command, and CanExecute checks IsBusy when
        /// it is evaluated.
        /// </summary>
        public IMvxCommand<string> CmdToggleStatus => new MvxCommand<string>(DoToggleStatus, CanToggleStatus);

        public IMvxCommand<string> CmdSelectDate => new MvxCommand<string>(DoSelectDate, CanSelectDate);

        public IMvxCommand CmdClearInitialDate => new MvxCommand(ClearInitialDate, () => !IsBusy);

        public IMvxCommand CmdClearFinalDate => new MvxCommand(ClearFinalDate, () => !IsBusy);

        public IMvxAsyncCommand CmdResetFilters => new MvxAsyncCommand(ResetFilters, () => !IsBusy);

        public IMvxAsyncCommand CmdApplyFilter => new MvxAsyncCommand(DoApplyFilter, () => !IsBusy);

        /// <summary>
        /// InputParameter keeps the caller's own object, so edits reach it directly. The DeepClone
        /// result is kept as the snapshot returned on a plain close.
        /// </summary>
        public void Prepare(OrdersFilterPageModel parameter)
        {
            InputParameter = parameter;
            _originalInputParameter = parameter.DeepClone();
        }

        /// <summary>
        /// The picker limits are moved only when at least one date is set; otherwise they keep
        /// their initial value of today.
        /// </summary>
        public override Task InitializeAsync()
        {
            if (InputParameter.FromDate != null || InputParameter.ToDate != null)
            {
                FinalMinDateAvailable = InitialDate ?? DateTime.Today;
                InitialMaxDateAvailable = FinalDate ?? DateTime.Today;
            }

            // The lists must be built before the sort lookups below, which search them.
            SortingFilterList = Util.GetPickerListItems<OrderSortType>();
            SortingDirectionFilterList = Util.GetPickerListItems<Entities.Enums.SortDirection>();
            // A blank SortBy is kept as is. Otherwise it is swapped for the list item with an
            // equal Value, so the picker's selection is an instance from its own list. If no item
            // matches, FirstOrDefault yields null.
            SortSelected = InputParameter.SortBy.IsBlank() ? InputParameter.SortBy : SortingFilterList.FirstOrDefault(x => x.Value.Equals(InputParameter.SortBy.Value));
            SortDirectionSelected = InputParameter.SortDirection.IsBlank() ? InputParameter.SortDirection : SortingDirectionFilterList.FirstOrDefault(x => x.Value.Equals(InputParameter.SortDirection.Value));

            RaisePropertiesChanged(new[]
                                   {
                                       nameof(ResetFiltersVisible)
                                   });

            return Task.CompletedTask;
        }

        /// <summary>
        /// Passes the snapshot, not the edited model. Close then resets the filters because _apply
        /// is still false.
        /// </summary>
        protected override Task DoCloseAsync()
        {
            return Close(_originalInputParameter);
        }

        /// <summary>
        /// The result argument is evaluated before ResetFilters reassigns _originalInputParameter,
        /// so a plain close returns the snapshot held at the moment of the call. Returns the
        /// navigation service's result.
        /// </summary>
        public async Task<bool> Close(OrdersFilterPageModel result)
        {
            if (!_apply)
            {
                await ResetFilters();
            }

            return await _navigationService.Close(this, result);
        }

        /// <summary>
        /// _apply is set first so Close skips the reset. The edited object itself, after Sanitize,
        /// is what the caller receives.
        /// </summary>
        private async Task DoApplyFilter()
        {
            _apply = true;
            InputParameter.Sanitize();
            InputParameter.NeedToApplyFilters = _apply;
            await Close(InputParameter);
        }

        /// <summary>
        /// The work runs inside Task.Run. IsPilot is read from the old model before the assignment,
        /// so the template choice follows the model being replaced.
        /// </summary>
        private async Task ResetFilters()
        {
            await Task.Run(() =>
                           {
                               InputParameter = IsPilot ? _defaultPilotFilters.DeepClone() : _defaultFilters.DeepClone();
                               // NeedToApplyFilters is set before the snapshot is cloned, so the
                               // snapshot also carries true and a later plain close returns
                               // defaults flagged to apply.
                               InputParameter.NeedToApplyFilters = true;
                               _originalInputParameter = InputParameter.DeepClone();
                               ResetDateSelectionButtons();
                               // Depends on InitializeAsync having filled both picker lists; the
                               // new model's sort values are matched to list items by Value.
                               SortSelected = SortingFilterList.FirstOrDefault(x => x.Value.Equals(InputParameter.SortBy.Value));
                               SortDirectionSelected = SortingDirectionFilterList.FirstOrDefault(x => x.Value.Equals(InputParameter.SortDirection.Value));

                               // InputParameter was replaced as a whole without going through the
                               // status setters, so every status flag must be raised here.
                               RaisePropertiesChanged(new[]
                                                      {
                                                          nameof(OrderInProgressStatus),
                                                          nameof(OrderCreatedStatus),
                                                          nameof(OrderCancelledStatus),
                                                          nameof(OrderDeliveredStatus),
                                                          nameof(OrderPendingShippingStatus),
                                                          nameof(OrderPickUpOnBaseStatus),
                                                          nameof(OrderSentHomeStatus),
                                                          nameof(OrderExpiredStatus)
                                                      });

                               RaisePropertiesChanged(new[]
                                                      {
                                                          nameof(SortSelected),
                                                          nameof(SortDirectionSelected),
                                                          nameof(ResetFiltersVisible)
                                                      });
                           });
        }

        /// <summary>
        /// The string is parsed by enum name; Enum.Parse throws for text it cannot parse, and
        /// CanToggleStatus keeps such strings out through the command. A parsed value with no case
        /// below changes nothing.
        /// </summary>
        private void DoToggleStatus(string status)
        {
            switch ((OrderStatus)Enum.Parse(typeof(OrderStatus), status))
            {
                case OrderStatus.InProgress:
                {
                    OrderInProgressStatus = !OrderInProgressStatus;
                    break;
                }

                case OrderStatus.Created:
                {
                    OrderCreatedStatus = !OrderCreatedStatus;
                    break;
                }

                case OrderStatus.Cancelled:
                {
                    OrderCancelledStatus = !OrderCancelledStatus;
                    break;
                }

                case OrderStatus.Delivered:
                {
                    OrderDeliveredStatus = !OrderDeliveredStatus;
                    break;
                }

                case OrderStatus.Expired:
                {
                    OrderExpiredStatus = !OrderExpiredStatus;
                    break;
                }

                case OrderStatus.PendingShipping:
                {
                    OrderPendingShippingStatus = !OrderPendingShippingStatus;
                    break;
                }
                
                case OrderStatus.PickUp:
                {
                    OrderPickUpOnBaseStatus = !OrderPickUpOnBaseStatus;
                    break;
                }

                case OrderStatus.DeliveredHome:
                {
                    OrderSentHomeStatus = !OrderSentHomeStatus;
                    break;
                }
            }
        }

        /// <summary>
        /// Names are rebuilt on each call and compared by exact string match, so text that differs
        /// only in case is rejected, as is a numeric string.
        /// </summary>
        private bool CanToggleStatus(string status)
        {
            IEnumerable<string> filterStatusList = Enum.GetValues(typeof(OrderStatus)).Cast<OrderStatus>().Select(v => v.ToString());
            return filterStatusList.Contains(status) && !IsBusy;
        }

        /// <summary>
        /// InitialDate is always set before FinalDate, and each setter moves the other picker's
        /// limit.
        /// </summary>
        private void DoSelectDate(string datesFilter)
        {
            switch (datesFilter)
            {
                case "Today":
                {
                    InitialDate = DateTime.Today.BeginningOfDay();
                    FinalDate = DateTime.Today.EndOfDay();
                    break;
                }

                case "Yesterday":
                {
                    InitialDate = DateTime.Today.PreviousDay().BeginningOfDay();
                    FinalDate = DateTime.Today.PreviousDay().EndOfDay();
                    break;
                }

                case "LastWeek":
                {
                    InitialDate = 1.Weeks().Before(DateTime.Today).BeginningOfDay();
                    FinalDate = DateTime.Today.EndOfDay();
                    break;
                }

                case "LastThirtyDays":
                {
                    InitialDate = 30.Days().Before(DateTime.Today).BeginningOfDay();
                    FinalDate = DateTime.Today.EndOfDay();
                    break;
                }

                case "ThisMonth":
                {
                    InitialDate = DateTime.Today.BeginningOfMonth();
                    FinalDate = DateTime.Today.EndOfMonth();
                    break;
                }

                case "LastMonth":
                {
                    InitialDate = DateTime.Today.PreviousMonth().BeginningOfMonth();
                    FinalDate = DateTime.Today.PreviousMonth().EndOfMonth();
                    break;
                }

                // Reached for any name CanSelectDate accepts that has no case above.
                // DateTime.Today is already midnight, so this gives the same range as "Today".
                default:
                {
                    InitialDate = DateTime.Today;
                    FinalDate = DateTime.Today.EndOfDay();
                    break;
                }
            }
        }

        /// <summary>
        /// Only DatesFilter member names enable the command, and only while the view model is not
        /// busy.
        /// </summary>
        private bool CanSelectDate(string date)
        {
            IEnumerable<string> filterDatesList = Enum.GetNames(typeof(DatesFilter)).Select(v => v.ToString());
            return filterDatesList.Contains(date) && !IsBusy;
        }

        /// <summary>
        /// Keeps ToDate and routes through SetDates, so the same-value check there applies.
        /// </summary>
        private void ClearInitialDate()
        {
            SetDates(null, InputParameter.ToDate);
        }

        private void ClearFinalDate()
        {
            SetDates(InputParameter.FromDate, null);
        }

        /// <summary>
        /// If both values already match the model, both dates are cleared. For example, clearing
        /// the initial date when FromDate is already null matches on both sides, so FinalDate is
        /// cleared too.
        /// </summary>
        private void SetDates(DateTime? initialDate, DateTime? finalDate)
        {
            var datesAreValid = ValidateInputDates(initialDate, finalDate);
            if (datesAreValid)
            {
                var initialSetAlreadyWithSameValue = InputParameter.FromDate.Equals(initialDate);
                var finalSetAlreadyWithSameValue = InputParameter.ToDate.Equals(finalDate);

                if (initialSetAlreadyWithSameValue && finalSetAlreadyWithSameValue)
                {
                    ResetDateSelectionButtons();
                }
                else
                {
                    // A setter runs when its current value is null or differs. For example, from
                    // the 5th–10th with the final date cleared, only FinalDate is assigned and
                    // InitialDate is left alone.
                    if (!InputParameter.FromDate.HasValue || !InputParameter.FromDate.Equals(initialDate))
                    {
                        InitialDate = initialDate;
                    }

                    if (!InputParameter.ToDate.HasValue || !InputParameter.ToDate.Equals(finalDate))
                    {
                        FinalDate = finalDate;
                    }
                }
            }
        }

        /// <summary>
        /// Either side being null always passes. An inverted range is thrown and caught here so
        /// that ProcessException handles the resource message, and then false is returned. Both
        /// callers in this class pass one null, so here it returns true.
        /// </summary>
        private bool ValidateInputDates(DateTime? initialDate, DateTime? finalDate)
        {
            try
            {
                if (initialDate != null && finalDate != null && initialDate > finalDate)
                {
                    throw new ArgumentOutOfRangeException(AppResources.Uniformity_Filters_Orders_Validate_InputDates_Error_Message);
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
        /// Limits return to today before the dates are cleared. The date setters then set the same
        /// limits again from the null values.
        /// </summary>
        private void ResetDateSelectionButtons()
        {
            FinalMinDateAvailable = DateTime.Today;
            InitialMaxDateAvailable = DateTime.Today;
            InitialDate = null;
            FinalDate = null;
            RaiseSelectedButtons();
        }

        /// <summary>
        /// The six preset flags are computed getters with no backing field, so they must be raised
        /// whenever either date changes.
        /// </summary>
        private void RaiseSelectedButtons()
        {
            RaisePropertiesChanged(new[]
                                   {
                                       nameof(IsDateTodayChecked),
                                       nameof(IsDateYesterdayChecked),
                                       nameof(IsDateLastWeekChecked),
                                       nameof(IsDateLast30DaysChecked),
                                       nameof(IsDateCurrentMonthChecked),
                                       nameof(IsDateLastMonthChecked)
                                   });
        }
    }
}
