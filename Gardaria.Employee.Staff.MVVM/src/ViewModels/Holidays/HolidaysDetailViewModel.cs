/*
 * Shows one holiday request, lets the user cancel an approved request, and lets them add, edit or
 * delete a matching device calendar event. Prepare (a list item from navigation) or Init (an id
 * and number, flagged as deep linking) sets the id and a fresh CalendarEvent; this has to happen
 * before InitializeAsync, whose load parses that id as a Guid. The load fetches the holiday and
 * builds _eventName from its dates. It then asks for calendar read and write permission and, if
 * both are granted, finds any existing event by that name and the holiday's day span. Add, edit
 * and delete keep AddedToCalendar and the holiday's CalendarEvent in step with that lookup.
 */
using System;
using System.Threading.Tasks;
using FluentDateTime;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Entities.DataModel.Base;
using Gardaria.Employee.MVVM.Models.Base;
using Gardaria.Employee.Resources;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Staff.BL.IManagement;
using Gardaria.Employee.Staff.Entities.DataModel.Holidays;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Holidays.Entities.Request;
using Gardaria.Employee.Staff.MVVM.IViewModels.Holidays;
using Gardaria.Employee.Staff.MVVM.Models.Holidays;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;
using Xamarin.Essentials;
using Xamarin.Forms;
using StaffResources = Gardaria.Employee.Staff.Resources.AppResources;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Holidays
{
    public class HolidaysDetailViewModel : BaseStaffViewModel, IHolidaysDetailViewModel, IMvxViewModel<HolidaysListItem>
    {
        public string HolidayTitle { get; set; } = string.Empty;

        private readonly IManagementHolidays _managementHolidays;
        private readonly IMessagingCenterService _messaging;
        private string _id;
        private bool _deeplinking;
        private HolidaysListItem _holidaysListItem;
        private bool _addedToCalendar;
        private string _eventName = string.Empty;
        private CalendarEvent _calendarEvent;

        /// <summary>
        /// Accepts Approved or AutoApproved from the loaded holiday's own Status. IsApprovedHoliday
        /// below reads the list item's Status instead and accepts only Approved. All of these flags
        /// are false until the load has set HolidaysListItem.
        /// </summary>
        public bool IsApproved => HolidaysListItem?.Holiday?.Status == HolidaysStatus.Approved || HolidaysListItem?.Holiday?.Status == HolidaysStatus.AutoApproved;

        public HolidaysListItem HolidaysListItem
        {
            get => _holidaysListItem;
            set => SetProperty(ref _holidaysListItem, value);
        }

        public bool IsApprovedHoliday => HolidaysListItem?.Status == HolidaysStatus.Approved;

        /// <summary>
        /// True only for an approved item whose event the calendar lookup has not found; it hides
        /// again once AddedToCalendar is set.
        /// </summary>
        public bool IsCalendarAddButtonVisible => HolidaysListItem?.Status == HolidaysStatus.Approved && !AddedToCalendar;

        public bool CanCancelHoliday => IsApprovedHoliday;

        public bool AddedToCalendar
        {
            get => _addedToCalendar;
            set => SetProperty(ref _addedToCalendar, value);
        }

        public CalendarEvent CalendarEvent
        {
            get => _calendarEvent;
            set => SetProperty(ref _calendarEvent, value);
        }

        /// <summary>
        /// Falls back to the empty label when there is no event or it has no description.
        /// </summary>
        public string Description => CalendarEvent?.Description ?? AppResources.Empty_Label;

        /// <summary>
        /// Formats the first reminder: if TimeBefore's Hours is above zero it shows Hours with the
        /// hours label, otherwise Days with the days label. For example, Hours 0 and Days 2 gives
        /// "2" followed by the days label. CalendarEvent itself is not null-checked; Prepare or
        /// Init always sets it first.
        /// </summary>
        public string Reminder1
        {
            get
            {
                if (CalendarEvent.Reminders?.Count > 0)
                {
                    if (CalendarEvent.Reminders[0].TimeBefore.Hours > 0)
                    {
                        return $"{CalendarEvent.Reminders[0].TimeBefore.Hours.ToString()} {StaffResources.Reminder_Hours}";
                    }

                    return $"{CalendarEvent.Reminders[0].TimeBefore.Days.ToString()} {StaffResources.Reminder_Days}";
                }

                return AppResources.Empty_Label;
            }
        }

        /// <summary>
        /// Same as Reminder1 but for the second reminder, so it needs at least two reminders in the
        /// list.
        /// </summary>
        public string Reminder2
        {
            get
            {
                if (CalendarEvent.Reminders?.Count > 1)
                {
                    if (CalendarEvent.Reminders[1].TimeBefore.Hours > 0)
                    {
                        return $"{CalendarEvent.Reminders[1].TimeBefore.Hours.ToString()} {StaffResources.Reminder_Hours}";
                    }

                    return $"{CalendarEvent.Reminders[1].TimeBefore.Days.ToString()} {StaffResources.Reminder_Days}";
                }

                return AppResources.Empty_Label;
            }
        }

        /// <summary>
        /// Each read of these properties builds a new command. Cancel can only execute when nothing
        /// is busy and the holiday is approved.
        /// </summary>
        public IMvxAsyncCommand CmdCanceledHoliday => new MvxAsyncCommand(DoCanceledHoliday, () => !IsBusy && CanCancelHoliday);

        public IMvxAsyncCommand CmdEditEventToCalendar => new MvxAsyncCommand(DoEditHolidayEventToCalendar);

        public IMvxAsyncCommand CmdCreateEventToCalendar => new MvxAsyncCommand(DoCreateHolidayEventToCalendar);

        public IMvxAsyncCommand CmdDeleteEventFromCalendar => new MvxAsyncCommand(DoDeleteHolidayEventFromCalendar);

        /// <summary>
        /// Holds the MvxNotifyTask that wraps the load, so the view can bind to its progress and
        /// errors.
        /// </summary>
        public object LoadHolidayByIdTask { get; private set; }

        /// <summary>
        /// Only these two services are resolved here. Calendar, permission, navigation, dialog,
        /// snack bar and analytics services are used through the base class.
        /// </summary>
        public HolidaysDetailViewModel()
        {
            _managementHolidays = MvvmCross.Mvx.IoCProvider.Resolve<IManagementHolidays>();
            _messaging = MvvmCross.Mvx.IoCProvider.Resolve<IMessagingCenterService>();
        }

        /// <summary>
        /// Navigation entry point. holidaysListItem.Holiday must be non-null. HolidaysListItem
        /// itself is not assigned here; the load in InitializeAsync replaces it with a freshly
        /// fetched item.
        /// </summary>
        public void Prepare(HolidaysListItem holidaysListItem)
        {
            _id = holidaysListItem.Holiday.Id;
            HolidayTitle = holidaysListItem.Holiday.Number;
            _deeplinking = false;
            InitializeDefaultCalendarReminders();
        }

        /// <summary>
        /// Deep-link entry point. Only the id and number are known, so everything else comes from
        /// the load.
        /// </summary>
        public void Init(string id, string number)
        {
            _id = id;
            HolidayTitle = number;
            _deeplinking = true;
            InitializeDefaultCalendarReminders();
        }

        public override Task InitializeAsync()
        {
            // MvxNotifyTask starts the load and captures its outcome. InitializeAsync does not
            // await it and returns at once.
            LoadHolidayByIdTask = MvvmCross.ViewModels.MvxNotifyTask.Create(TryLoadHolidayById);

            // Receives the "ShowSnack" message this view model sends after a successful calendar
            // delete, and shows its text in a snack bar.
            _messaging.Subscribe<HolidaysDetailViewModel, string>(this, "ShowSnack", (sender, value) =>
            {
                _snackBarService.ShowSnack(value, 5000, null, snackColor: Color.FromHex("#999900"));
            });
            
            return Task.CompletedTask;
        }

        private async Task TryLoadHolidayById()
        {
            await TryRun(async () =>
            {
                // A malformed id makes Guid.Parse throw inside TryRun, so neither the fetch nor
                // the property updates below happen.
                var holiday = await _managementHolidays.GetRequestById(Guid.Parse(_id));

                // The "dd MMM yyyy" format gives a two-digit day, the current culture's
                // abbreviated month name and a four-digit year. This exact name is how
                // UpdateCalendarEventOcurrences finds the event again later.
                _eventName = $"{StaffResources.MainPage_Holidays} {holiday.InitialDate.ToString("dd MMM yyyy")} - {holiday.EndDate.ToString("dd MMM yyyy")}";
                HolidaysListItem = new HolidaysListItem(holiday);
                RaisePropertiesChanged(
                    nameof(HolidaysListItem),
                    nameof(IsApprovedHoliday),
                    nameof(CanCancelHoliday),
                    nameof(HolidayTitle),
                    nameof(IsApproved),
                    nameof(IsCalendarAddButtonVisible)
                );
            }, false, true);

            // Permissions are requested after the first TryRun has finished, whether or not the
            // load succeeded.
            _calendarReadStatus = await _permissionsService.CheckAndRequestPermissionAsync(new Permissions.CalendarRead());
            _calendarWriteStatus = await _permissionsService.CheckAndRequestPermissionAsync(new Permissions.CalendarWrite());
            await TryRun(async () =>
            {
                // Without both permissions the block does nothing, so AddedToCalendar stays false.
                if (_calendarReadStatus == PermissionStatus.Granted && _calendarWriteStatus == PermissionStatus.Granted)
                {
                    if (Calendar == null)
                    {
                        await GetOrSetGlobalCalendar();
                    }
                    // Relies on the load above having set HolidaysListItem, because the lookup
                    // reads its holiday's dates.
                    await UpdateCalendarEventOcurrences();
                    RaisePropertiesChanged(
                        nameof(AddedToCalendar),
                        nameof(IsCalendarAddButtonVisible)
                    );
                }
            }, false, true);
        }

        private async Task DoCanceledHoliday()
        {
            await TryRun(async () =>
            {
                // The dialog edits this model. Comments starts empty and is read back from the
                // model when the user sends.
                var model = new HolidaysRequestDialogParams
                {
                    InitialDate = HolidaysListItem.Holiday.InitialDate,
                    EndDate = HolidaysListItem.Holiday.EndDate,
                    BussinesDays = HolidaysListItem.Holiday.BussinesDays,
                    Placeholder = StaffResources.Holiday_Cancellation_Dialog_Editor_PlaceHolder,
                    Comments = "",
                    BussinesDaysText = HolidaysListItem.FormattedWorkingDays
                };

                await _staffMessageService.ShowHolidayRequestDialogConfirmation(model, StaffResources.Holiday_Request_Dialog_Cancellation_Title, StaffResources.Holiday_Request_Dialog_Title_Exit, null, StaffResources.Holiday_Request_Dialog_Title_Send, async () =>
                {
                    //Continue with the request
                    var changeStatusRequest = new ChangeStatusRequest()
                    {
                        comments = model.Comments,
                        requestId = new Guid(HolidaysListItem.Holiday.Id),
                        status = (int)HolidaysStatus.Cancelled
                    };

                    await TryRun(async () =>
                    {
                        // The model's busy flag is set before the status change and is cleared
                        // only after the inner TryRun returns.
                        model.IsBusy = true;
                        await _managementHolidays.ChangeStatusRequest(changeStatusRequest);
                        // After the status change, opens the confirmation screen with the dialog's
                        // dates and comments and the deep-link flag from Prepare or Init.
                        await _navigationService.Navigate<HolidaysConfirmationViewModel, HolidaysConfirmation>(
                            new HolidaysConfirmation()
                            {
                                MenuTitle = HolidaysListItem.Holiday.Number,
                                InitialDate = model.InitialDate,
                                EndDate = model.EndDate,
                                Status = HolidaysStatus.Cancelled,
                                Comments = model.Comments,
                                BussinesDays = model.BussinesDays,
                                BussinesDaysText = model.BussinesDaysText,
                                DeepLinking = _deeplinking
                            });

                        // Analytics runs after navigation. It records the status name (via
                        // Enum.GetName, "Cancelled") and DateTime.Now as the cancellation time.
                        await Task.Run(() =>
                        {
                            _managementStaffAnalytics.TrackHolidaysCancellationsRequests(UserName, HolidaysListItem.Holiday.InitialDate, HolidaysListItem.Holiday.EndDate, HolidaysListItem.Holiday.Created, DateTime.Now, Enum.GetName(typeof(HolidaysStatus), changeStatusRequest.status), HolidaysListItem.Holiday.BussinesDays);
                        }).ConfigureAwait(false);
                    }, false, true);

                    model.IsBusy = false;
                    return true;
                }, Xamarin.Forms.TextAlignment.Start);
            }, false, true);
        }

        private async Task DoEditHolidayEventToCalendar()
        {
            await DoAddHolidayToCalendar(true);
        }

        private async Task DoCreateHolidayEventToCalendar()
        {
            await DoAddHolidayToCalendar();
        }

        /// <summary>
        /// Create seeds the dialog with the holiday's dates. Edit seeds it from the current
        /// CalendarEvent. Both then write onto the same CalendarEvent object, either the default
        /// from Prepare/Init or the instance found in the calendar, and save it through
        /// AddOrUpdateEventAsync.
        /// </summary>
        private async Task DoAddHolidayToCalendar(bool isEdit = false)
        {
            await TryCalendarRun(async () =>
            {
                AddHolidaysToCalendarDialogParams model;

                if (!isEdit)
                {
                    model = new AddHolidaysToCalendarDialogParams() { InitialDate = HolidaysListItem.Holiday.InitialDate, EndDate = HolidaysListItem.Holiday.EndDate, BussinesDays = HolidaysListItem.Holiday.BussinesDays, BussinesDaysText = HolidaysListItem.FormattedWorkingDays };
                }
                else
                {
                    model = new AddHolidaysToCalendarDialogParams(CalendarEvent) { BussinesDays = HolidaysListItem.Holiday.BussinesDays, BussinesDaysText = HolidaysListItem.FormattedWorkingDays };
                }

                await _staffMessageService.ShowAddHolidayToCalendarDialogConfirmation(model, isEdit ? AppResources.Edit_Event_Title : AppResources.Create_Event_Title, AppResources.Cancel, null, isEdit ? AppResources.Update_Event_Button : AppResources.Create_Event_Button, async () =>
                {
                    model.IsBusy = true;
                    // The name and the BeginningOfDay/EndOfDay bounds match the search window in
                    // UpdateCalendarEventOcurrences. The saved event stays findable only if the
                    // dialog keeps the holiday's own dates.
                    CalendarEvent.Name = _eventName;
                    CalendarEvent.Start = model.InitialDate.BeginningOfDay();
                    CalendarEvent.End = model.EndDate.EndOfDay();
                    CalendarEvent.Description = model.Description;
                    CalendarEvent.Reminders = model.Reminders;

                    await _calendarService.AddOrUpdateEventAsync(Calendar, CalendarEvent);
                    AddedToCalendar = true;
                    RaisePropertiesChanged(
                        nameof(AddedToCalendar),
                        nameof(IsCalendarAddButtonVisible)
                    );
                    // Re-reads the event from the calendar, so CalendarEvent and the holiday point
                    // at the stored instance that a later delete needs.
                    await UpdateCalendarEventOcurrences();
                    RaisePropertiesChanged(
                        nameof(Description),
                        nameof(Reminder1),
                        nameof(Reminder2)
                    );
                    model.IsBusy = false;
                });
            }, false, true);
        }

        /// <summary>
        /// Searches for an event with _eventName spanning the holiday's first to last day.
        /// AddedToCalendar is set whether or not one is found. Only a found event replaces
        /// CalendarEvent and the holiday's stored CalendarEvent.
        /// </summary>
        private async Task UpdateCalendarEventOcurrences()
        {
            var instance = await FindEventExistsAsync(_eventName, HolidaysListItem.Holiday.InitialDate.BeginningOfDay(), HolidaysListItem.Holiday.EndDate.EndOfDay());
            AddedToCalendar = instance != default(CalendarEvent);

            if (instance != default(CalendarEvent))
            {
                HolidaysListItem.Holiday.CalendarEvent = instance;
                CalendarEvent = instance;
                RaisePropertiesChanged(
                    nameof(Description),
                    nameof(Reminder1),
                    nameof(Reminder2)
                );
            }
        }

        private async Task DoDeleteHolidayEventFromCalendar()
        {
            await TryRun(async () =>
            {
                // Deletes the event stored on the holiday. Only UpdateCalendarEventOcurrences sets
                // that value, so it must have found an event first.
                var removed = await _calendarService.DeleteEventAsync(Calendar, HolidaysListItem.Holiday.CalendarEvent);

                if (removed)
                {
                    AddedToCalendar = false;
                    // Goes to the subscription made in InitializeAsync, which shows the text in a
                    // snack bar.
                    _messaging.Send<HolidaysDetailViewModel, string>(this, "ShowSnack", StaffResources.Delete_Event_To_Calendar_Successfuly);
                    HolidaysListItem.Holiday.CalendarEvent = default(CalendarEvent);
                }

                // Raised even when removal fails, so the view re-reads the unchanged state.
                RaisePropertiesChanged(
                    nameof(AddedToCalendar),
                    nameof(IsCalendarAddButtonVisible)
                );
            }, false, true);
        }

        /// <summary>
        /// Gives Prepare and Init a blank event. When its Reminders list is null, that list gets
        /// one default reminder, so Reminder1 has an entry to show before any calendar data is
        /// loaded.
        /// </summary>
        private void InitializeDefaultCalendarReminders()
        {
            CalendarEvent = new CalendarEvent();

            if (CalendarEvent.Reminders == null)
            {
                var reminder = new CalendarEventReminder();
                var reminders = new System.Collections.Generic.List<CalendarEventReminder>() { reminder };
                CalendarEvent.Reminders = reminders;
            }
        }
    }
}
