/*
 * Drives a holiday-request calendar screen. Prepare stores the request container, then
 * InitializeAsync starts three background loads without awaiting them: first available day plus
 * festive days and twelve month items, approved holidays, and operations deputies for operations
 * users. Day taps arrive through NavigateToDay, which sets the start date on one tap and the end
 * date on the next, recomputing the business-day count as weekdays minus weekday festive days. The
 * request command builds dialog parameters from the selection. The dialog's confirm callback
 * copies them into the container's InformationRequest, saves it, navigates to a confirmation
 * screen and records analytics. MvvmCross calls Prepare before InitializeAsync, and the loads and
 * labels read the container it sets.
 */
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.Api.Entities.Response;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.MVVM.ViewModels;
using Gardaria.Employee.Staff.BL.IManagement;
using Gardaria.Employee.Staff.Converter.IDtoConverter;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Holidays.Entities;
using Gardaria.Employee.Staff.Holidays.Entities.Base;
using Gardaria.Employee.Staff.Holidays.Entities.Request;
using Gardaria.Employee.Staff.Holidays.Entities.Response;
using Gardaria.Employee.Staff.MVVM.IViewModels.Holidays;
using Gardaria.Employee.Staff.MVVM.IViewModels.Travels.RequestStandby;
using Gardaria.Employee.Staff.MVVM.Models;
using Gardaria.Employee.Staff.MVVM.Models.Enums;
using Gardaria.Employee.Staff.MVVM.Models.Holidays;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;
using Gardaria.Employee.Staff.Resources;
using Xamarin.Forms;
using Gardaria.Employee.Services.Validation;
using Gardaria.Employee.MVVM.Validation.Rules;
using Gardaria.Employee.Staff.Services.Models;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Holidays
{
    /// <summary>
    /// Acts as the IMonthNavigator for the month items it creates (each gets `this`), so taps on
    /// their days come back into NavigateToDay here.
    /// </summary>
    public class HolidaysCalendarViewModel : BaseStaffViewModel, IMvxViewModel<HolidaysRequestContainer>, IHolidaysCalendarViewModel, IMonthNavigator
    {
        #region Fields
        /// <summary>
        /// Resolved from the MvvmCross IoC container in the constructor; used for every server call
        /// on this screen.
        /// </summary>
        private readonly IManagementHolidays _managementHolidays;
        private readonly IHolidaysConverter _holidaysConverter;
        #endregion

        #region Properties and Atributes

        /// <summary>
        /// Holds the holiday summary, the user info and the InformationRequest that the dialog
        /// callback fills in and that SaveHoliday sends.
        /// </summary>
        private HolidaysRequestContainer _holidaysRequestContainer;
        public HolidaysRequestContainer HolidaysRequestContainer { get => _holidaysRequestContainer; set => SetProperty(ref _holidaysRequestContainer, value); }

        /// <summary>
        /// One item per month, built only after the festive days are loaded, so the calendar
        /// appears with holidays already known.
        /// </summary>
        private ObservableCollection<TravelsSchedulerItem> _calendarsList;
        public ObservableCollection<TravelsSchedulerItem> CalendarsList { get => _calendarsList; private set => SetProperty(ref _calendarsList, value); }

        private ObservableCollection<Staff.Entities.DataModel.Holidays.Holiday> _confirmedHolidays;
        public ObservableCollection<Staff.Entities.DataModel.Holidays.Holiday> ConfirmedHolidays { get => _confirmedHolidays; private set => SetProperty(ref _confirmedHolidays, value); }

        private ObservableCollection<ResponseFestiveCalendarDto> _festiveDaysList;
        /// <summary>
        /// The getter creates an empty collection on first read, so the festive-day counting in
        /// SetHolidaysDays and SetCountForOneDay works before the festive-day load has assigned the
        /// list.
        /// </summary>
        public ObservableCollection<ResponseFestiveCalendarDto> FestiveDaysList { get { return _festiveDaysList = _festiveDaysList ?? new ObservableCollection<ResponseFestiveCalendarDto>(); } private set => SetProperty(ref _festiveDaysList, value); }

        private List<string> _operationsDeputiesBackups;
        public List<string> OperationsDeputiesBackups { get => _operationsDeputiesBackups; set => SetProperty(ref _operationsDeputiesBackups, value); }

        private DateTime _firstDayAvailable;
        public DateTime FirstDayAvailable { get => _firstDayAvailable; set => SetProperty(ref _firstDayAvailable, value); }

        /// <summary>
        /// Recomputed on each read; the InitialDate and EndDate setters raise its change
        /// notification because it has no setter of its own.
        /// </summary>
        public ReturnDateState ReturnDateState => GetReturnDateState();

        /// <summary>
        /// The date setters do not raise this one, so NavigateToDay raises it explicitly after
        /// every accepted tap.
        /// </summary>
        public bool IsRequestButtonVisible => InitialDate != null && EndDate != null;

        public string InitialDateFormatted => InitialDate?.ToString("dd MMM yyyy") ?? string.Empty;

        private DateTime? _initialDate;
        public DateTime? InitialDate
        {
            get => _initialDate;
            set
            {
                SetProperty(ref _initialDate, value);
                // The derived read-only properties depend on this date and cannot notify by
                // themselves, so they are raised here after the value is stored.
                this.RaisePropertiesChanged(nameof(InitialDateFormatted), nameof(ReturnDateState), nameof(IsInitialDateEmpty));
            }
        }

        public string EndDateFormatted => EndDate?.ToString("dd MMM yyyy") ?? string.Empty;

        private DateTime? _endDate;
        public DateTime? EndDate
        {
            get => _endDate;
            set
            {
                SetProperty(ref _endDate, value);
                this.RaisePropertiesChanged(nameof(EndDateFormatted), nameof(ReturnDateState));
            }
        }

        public bool IsInitialDateEmpty => InitialDate == null;

        /// <summary>
        /// The interpolated string keeps the doubled braces as literal {0} and {1} placeholders
        /// around the resource texts, and string.Format then fills them with available and total
        /// days from the summary.
        /// </summary>
        public string AvailableDaysToolbarLabel => string.Format($"{AppResources.Holidays_Available_Label} {{0}} {AppResources.of} {{1}} {AppResources.Days}",
            HolidaysRequestContainer.HolidaysSummary.HolidaysAvailableDays, HolidaysRequestContainer.HolidaysSummary.TotalDays);

        private bool _showFooterSpinner;
        public bool ShowFooterSpinner { get => _showFooterSpinner; set => SetProperty(ref _showFooterSpinner, value); }

        /// <summary>
        /// Stays null until the first counted tap; set to 1 by SetCountForOneDay or to the range
        /// count by SetHolidaysDays.
        /// </summary>
        private int? _bussinesDays;
        public int? BussinesDays
        {
            get => _bussinesDays;
            set
            {
                SetProperty(ref _bussinesDays, value);
                this.RaisePropertiesChanged(nameof(RequestButtonLabelFormatted));
            }
        }

        /// <summary>
        /// Shows the day count once one exists; otherwise shows the empty-selection label.
        /// </summary>
        public string RequestButtonLabelFormatted => BussinesDays != null
                ? string.Format($"{AppResources.Holidays_Calendar_Request_Button_Label} {{0}}{AppResources.Days}", BussinesDays)
                : AppResources.Holidays_Calendar_Request_Button_Label_Emty;

        /// <summary>
        /// The getter returns a new command instance on each read.
        /// </summary>
        public IMvxAsyncCommand CmdRequestHolidaysDays => new MvxAsyncCommand(DoRequestHolidaysDays);

        /// <summary>
        /// Wrapping the loads in MvxNotifyTask lets the view bind to their running, completed or
        /// faulted state.
        /// </summary>
        public MvxNotifyTask LoadCalendarDaysTask { get; set; }

        public MvxNotifyTask LoadConfirmedHolidaysTask { get; set; }

        public MvxNotifyTask LoadOperationsDeputyTask { get; set; }

        #endregion

        #region Constructor

        public HolidaysCalendarViewModel()
        {
            _managementHolidays = Mvx.IoCProvider.Resolve<IManagementHolidays>();
            _holidaysConverter = Mvx.IoCProvider.Resolve<IHolidaysConverter>();
        }

        public void Prepare(HolidaysRequestContainer parameter)
        {
            HolidaysRequestContainer = parameter;
        }

        #endregion

        /// <summary>
        /// The three tasks are started but not awaited, so initialization finishes immediately and
        /// each load updates its properties when it completes.
        /// </summary>
        public override Task InitializeAsync()
        {
            LoadCalendarDaysTask = MvxNotifyTask.Create(LoadCalendarData);
            LoadConfirmedHolidaysTask = MvxNotifyTask.Create(LoadConfirmedHolidays);
            LoadOperationsDeputyTask = MvxNotifyTask.Create(LoadOperationsDeputy);

            return Task.CompletedTask;
        }

        private async Task LoadConfirmedHolidays()
        {
            await TryRun(async () =>
            {
                // Only approved holidays are requested.
                var filters = new HolidaysFilterRequest
                {
                    Status = new List<int>
                    {
                        (int)HolidaysStatus.Approved
                    }
                };

                var holidays = await _managementHolidays.GetAllHolidaysByUser(filters);

                // Only the items of the returned current page are converted and shown.
                var convertedHolidays = _holidaysConverter.GetHolidaysFromDto(holidays.CurrentPage.ToArray());

                ConfirmedHolidays = new ObservableCollection<Staff.Entities.DataModel.Holidays.Holiday>(convertedHolidays);
                RaisePropertiesChanged(nameof(ConfirmedHolidays));
            });
        }

        private async Task LoadCalendarData()
        {
            await TryRun(async () =>
            {
                // Runs in its own TryRun, separate from the festive-day block below.
                // DateTime.Parse reads the returned text with the current culture.
                string firstDayAvailable = await _managementHolidays.GetFirstAvailableDay();
                FirstDayAvailable = DateTime.Parse(firstDayAvailable);
            });

            await TryRun(async () =>
            {
                var festiveDaysList = await _managementHolidays.GetFestiveCalendarFromCurrentYear();
                FestiveDaysList = new ObservableCollection<ResponseFestiveCalendarDto>(festiveDaysList);
                // The months start from today's date and cover twelve consecutive months.
                CalendarsList = new ObservableCollection<TravelsSchedulerItem>(GenerateCalendarMonths(DateTime.Now.Date, 12));
            });
        }

        private async Task LoadOperationsDeputy()
        {
            if (HolidaysRequestContainer.UserInfo.IsOperations)
            {
                await TryRun(async () =>
                {
                    var operationsDeputies = await _managementHolidays.GetAllOperationsDeputy();

                    this.OperationsDeputiesBackups = operationsDeputies.Select(x => x.Username).ToList();
                });
            }
        }

        /// <summary>
        /// AddMonths clamps the day, so a reference on the 31st lands on the last day of shorter
        /// months. StartDate and EndDate still span the whole month through DaysInMonth, so only
        /// Date keeps the day.
        /// </summary>
        private List<TravelsSchedulerItem> GenerateCalendarMonths(DateTime refDate, int countMonths)
        {
            // All items share the same lower bound, the first of the current month, and an
            // unbounded upper bound.
            var monthYearMinDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            var monthYearMaxDate = DateTime.MaxValue;

            var calendarsList = new List<TravelsSchedulerItem>();
            for (int i = 0; i < countMonths; i++)
            {
                var newRefDate = refDate.AddMonths(i);

                calendarsList.Add(new TravelsSchedulerItem(this)
                {
                    Date = newRefDate.Date,
                    StartDate = new DateTime(newRefDate.Year, newRefDate.Month, 1),
                    EndDate = new DateTime(newRefDate.Year, newRefDate.Month, DateTime.DaysInMonth(newRefDate.Year, newRefDate.Month)),
                    MonthYearMinDate = monthYearMinDate,
                    MonthYearMaxDate = monthYearMaxDate
                });
            };

            return calendarsList;
        }

        /// <summary>
        /// PrepareModel casts the nullable dates and day count. The request button is visible only
        /// when both dates are set (see IsRequestButtonVisible).
        /// </summary>
        private async Task DoRequestHolidaysDays()
        {
            await TryRun(async () =>
            {
                var model = PrepareModel();

                await _staffMessageService.ShowHolidayRequestDialogConfirmation(
                    model,
                    AppResources.Holiday_Request_Dialog_Title,
                    AppResources.Holiday_Request_Dialog_Title_Exit,
                    null,
                    AppResources.Holiday_Request_Dialog_Title_Send,
                    async () =>
                    {
                        // The callback returns false when the deputy fails validation and true
                        // after the save path completes; IsBusy is reset on both paths.
                        model.IsBusy = true;

                        // Operations users must pick a deputy. Validate runs the required-field
                        // rule set up in PrepareModel, and a failure stops the callback before
                        // anything is written to the request.
                        if (model.IsOperations)
                        {
                            model.OperationsDeputyBackup.Validate();

                            if (!model.OperationsDeputyBackup.IsValid)
                            {
                                model.IsBusy = false;
                                return await Task.FromResult(false);
                            }
                        }

                        //set the params
                        HolidaysRequestContainer.InformationRequest.InitialDate = model.InitialDate;
                        HolidaysRequestContainer.InformationRequest.EndDate = model.EndDate;
                        HolidaysRequestContainer.InformationRequest.Comments = model.Comments;
                        // A single-day request is stored with null business days; the analytics
                        // call later maps null back to 1.
                        HolidaysRequestContainer.InformationRequest.BussinesDays = model.BussinesDays == 1 ? null : model.BussinesDays;
                        // Users outside operations have an unfilled deputy, so an empty string is
                        // sent.
                        HolidaysRequestContainer.InformationRequest.OperationsDeputy = model.OperationsDeputyBackup?.Value ?? string.Empty;

                        await SaveAndFinishHolidayRequest(model);

                        model.IsBusy = false;

                        return await Task.FromResult(true);
                    },
                    TextAlignment.Start);
            });
        }

        /// <summary>
        /// Saves first, then navigates, then tracks analytics, so a failed save reaches neither the
        /// confirmation screen nor the tracking.
        /// </summary>
        private async Task SaveAndFinishHolidayRequest(HolidaysRequestDialogParams model)
        {
            await TryRun(async () =>
            {
                await _managementHolidays.SaveHoliday(HolidaysRequestContainer.InformationRequest);

                // Status is cast from whatever value the InformationRequest already holds; nothing
                // on this screen sets it.
                await _navigationService.Navigate<HolidaysConfirmationViewModel, HolidaysConfirmation>(new HolidaysConfirmation
                {
                    MenuTitle = AppResources.Holidays_New_Request_Title,
                    InitialDate = HolidaysRequestContainer.InformationRequest.InitialDate,
                    EndDate = HolidaysRequestContainer.InformationRequest.EndDate,
                    Status = (HolidaysStatus)HolidaysRequestContainer.InformationRequest.Status,
                    Comments = HolidaysRequestContainer.InformationRequest.Comments,
                    BussinesDays = model.BussinesDays,
                    BussinesDaysText = model.BussinesDaysText
                });

                // Tracking runs on a thread-pool thread. ConfigureAwait(false) lets the
                // continuation resume off the UI thread, and nothing follows it in the lambda.
                await Task.Run(() =>
                {
                    _managementStaffAnalytics.TrackHolidaysRequests(UserName,
                                                                     HolidaysRequestContainer.InformationRequest.InitialDate,
                                                                     HolidaysRequestContainer.InformationRequest.EndDate,
                                                                     HolidaysRequestContainer.InformationRequest.Created, Enum.GetName(typeof(HolidaysStatus), HolidaysRequestContainer.InformationRequest.Status),
                                                                     HolidaysRequestContainer.InformationRequest.BussinesDays ?? 1);
                }).ConfigureAwait(false);
            });
        }

        /// <summary>
        /// Example: business days 5 and 3 days left from last year give lastYearsDaysRequested 3,
        /// so the text reads "5 Days (3 of previous year)" with the resource words and that year
        /// number.
        /// </summary>
        private HolidaysRequestDialogParams PrepareModel()
        {
            int lastYearsDaysRequested = CalculateLastYearsDaysRequested();
            var bussinesDaysTextAux = $"{lastYearsDaysRequested}{(lastYearsDaysRequested > 1 ? AppResources.Days : AppResources.Day)}";
            // A null BussinesDays compares as not greater than 1, so it picks the singular word.
            var bussinesDaysLineText = BussinesDays > 1 ? AppResources.Days : AppResources.Day;
            var bussinesDaysText = lastYearsDaysRequested == 0
                ? $"{BussinesDays} {bussinesDaysLineText}"
                : $"{BussinesDays} {bussinesDaysLineText} ({lastYearsDaysRequested} {AppResources.of} {DateTime.Now.AddYears(-1).Year})";
            return new HolidaysRequestDialogParams
            {
                InitialDate = (DateTime)InitialDate,
                EndDate = (DateTime)EndDate,
                BussinesDays = (int)BussinesDays,
                BussinesDaysText = bussinesDaysText,
                Placeholder = AppResources.Holiday_Cancellation_Dialog_Editor_PlaceHolder,
                Comments = "",
                LastYearsRequestedDays = lastYearsDaysRequested,
                InfoHolidaysRequestDaysSectionVisible = HolidaysRequestContainer.HolidaysSummary.HolidaysLastYearAvailableDays > 0,
                InfoHolidaysRequestDaysText = string.Format($"{AppResources.Holidays_Info_Request_Days_Text}", bussinesDaysTextAux, DateTime.Now.AddYears(-1).Year),
                IsOperations = HolidaysRequestContainer.UserInfo.IsOperations,
                OperationsDeputiesBackups = OperationsDeputiesBackups,
                OperationsDeputyBackup = new ValidatableObject<string>()
                {
                    Validations = new List<IValidationRule<string>>
                    {
                        new IsNotNullOrEmptyRule<string> { ValidationMessage = Employee.Resources.AppResources.Form_Required_Field_Message },
                    }
                }
            };
        }

        /// <summary>
        /// Returns the smaller of the requested days and last year's remaining days. Example:
        /// remaining 3 and requested 5 give difference -2, so 5 + (-2) = 3. Remaining 7 gives
        /// difference 2, so 5 is returned. With no remaining days it returns 0. A null BussinesDays
        /// makes the int cast throw.
        /// </summary>
        private int CalculateLastYearsDaysRequested()
        {
            if (HolidaysRequestContainer.HolidaysSummary.HolidaysLastYearAvailableDays > 0)
            {
                var daysDifference = HolidaysRequestContainer.HolidaysSummary.HolidaysLastYearAvailableDays - BussinesDays;
                int? availableDays = daysDifference >= 0 ? BussinesDays : BussinesDays + daysDifference;

                return (int)availableDays;
            }

            return 0;
        }

        /// <summary>
        /// Disabled until a start date exists, Select while only the start is chosen, and Selected
        /// once an end date is set.
        /// </summary>
        private ReturnDateState GetReturnDateState()
        {
            if (InitialDate == null)
                return ReturnDateState.Disabled;

            if (EndDate != null)
                return ReturnDateState.Selected;

            return ReturnDateState.Select;
        }

        #region IMonthNavigator implement methods
        public void NavigateToMonth(DateTime date)
        {
        }
        /// <summary>
        /// Taps on past days are ignored. The first tap sets the start and counts it as one day;
        /// any later tap goes to SetHolidaysDays.
        /// </summary>
        public void NavigateToDay(DateTime date)
        {
            DateTime today = DateTime.Today.Date;
            if (date.Date < today.Date)
                return;

            if (_initialDate == null)
            {
                InitialDate = date;
                SetCountForOneDay();
            }
            else
            {
                SetHolidaysDays(date);
            }

            this.RaisePropertyChanged("IsRequestButtonVisible");
        }

        private void SetHolidaysDays(DateTime date)
        {
            var sumDate = date;
            // && binds tighter than ||, so a new selection starts either when the tap is before
            // the start or when a range is already complete. The tapped day then becomes the new
            // start and the end is cleared.
            if (_initialDate != null && sumDate < _initialDate || _endDate != null)
            {
                InitialDate = date;
                SetCountForOneDay();
                EndDate = null;
                return;
            }

            EndDate = date;

            // Counts festive days inside the inclusive range that fall on weekdays, so they are
            // not subtracted a second time on top of the skipped weekends. Example: Monday to
            // Friday with a festive Wednesday gives 5 - 1 = 4.
            var festiveDays = this.FestiveDaysList.Count(fes => (fes.Date.Date >= this.InitialDate.Value.Date &&
                                                                 fes.Date.Date <= this.EndDate.Value.Date &&
                                                                 fes.Date.DayOfWeek != DayOfWeek.Saturday && fes.Date.DayOfWeek != DayOfWeek.Sunday));
            // Both bounds are truncated to their dates before counting, so GetWorkingDays compares
            // whole days.
            sumDate = (DateTime)InitialDate;
            var desde = sumDate.Date;
            sumDate = (DateTime)EndDate;
            this.BussinesDays = GetWorkingDays(desde, sumDate.Date) - festiveDays;
        }

        private void SetCountForOneDay()
        {
            // When the chosen start is a festive day, BussinesDays is left as it was rather than
            // set to 1.
            if (FestiveDaysList.Any(fes => fes.Date.Date == InitialDate.Value.Date))
                return;

            this.BussinesDays = 1;
        }

        /// <summary>
        /// Gets the working days in a range from a certain date to a given date, skipping saturday and sunday.
        /// </summary>
        /// <param name="from">Start date.</param>
        /// <param name="to">End date.</param>
        private int GetWorkingDays(DateTime from, DateTime to)
        {
            // SetHolidaysDays resets the selection when the tapped day is before the start, so its
            // own call never passes an end earlier than the start.
            if (to < from)
            {
                throw new ArgumentException("To cannot be smaller than from.", nameof(to));
            }

            int total = 0;
            // Both ends are inclusive. Example: Friday to Monday counts Friday and Monday, giving
            // 2.
            for (var date = from; date <= to.Date; date = date.AddDays(1))
            {
                if (date.DayOfWeek != DayOfWeek.Saturday && date.DayOfWeek != DayOfWeek.Sunday)
                {
                    total++;
                }
            }

            return total;
        }

        #endregion
    }
}
