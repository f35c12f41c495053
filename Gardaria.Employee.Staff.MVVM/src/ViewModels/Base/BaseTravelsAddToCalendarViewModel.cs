/*
 * Base view model for a travel or standby booking screen that finds, adds, edits and deletes
 * device calendar events for the booking's outbound leg and optional inbound leg. Subclasses
 * implement the three abstract hooks and pass their booking object, a StandbyRequestBuilderModel
 * or a ResponseTravelModel typed as dynamic, to the Base helper methods. The three commands route
 * to those hooks. BaseAddToCalendarBooking shows a dialog whose final callback writes the events
 * and then calls UpdateCalendarEventOcurrences. BaseUpdateCalendarEventOcurrences searches for
 * existing events and sets calendarEventOutbound and AddedToCalendar, which drive Description,
 * Reminder1, Reminder2 and the add button's visibility.
 */
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Resources;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.MVVM.IViewModels.Base;
using Gardaria.Employee.Staff.MVVM.Models;
using Gardaria.Employee.Staff.MVVM.Models.MyBookings;
using Gardaria.Employee.Staff.MVVM.Models.Travels;
using Gardaria.Employee.Staff.Services.Models;
using Gardaria.Employee.Staff.Travels.Api.Entities.Response;
using Xamarin.Forms;
using StaffAppResources = Gardaria.Employee.Staff.Resources.AppResources;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Base
{
    public abstract class BaseTravelsAddToCalendarViewModel : BaseStaffViewModel, IBaseTravelsAddToCalendarViewModel
    {
        #region private

        /// <summary>
        /// Define the separator that splits the departure and arrival times of a timetable
        /// </summary>
        private const char TIMETABLE_SEPARATOR = '-';

        /// <summary>
        /// Formats both times inside the event name. Existing events are found by the exact name
        /// built here, so changing this or CALENDAR_EVENT_NAME_FORMAT changes which events are
        /// matched.
        /// </summary>
        private const string DATETIME_FORMAT = "dd/MM/yyyy - HH:mm";

        /// <summary>
        /// The event name is origin, destination, then the departure and arrival times. With origin
        /// A and destination B it becomes "Standby A - B : &lt;departure&gt; - &lt;arrival&gt;",
        /// each time written in DATETIME_FORMAT.
        /// </summary>
        private const string CALENDAR_EVENT_NAME_FORMAT = "Standby {0} - {1} : {2} - {3}";
        /// <summary>
        /// Reminder text is a number followed by a unit label, such as "2" plus the hours label.
        /// </summary>
        private const string CALENDAR_REMINDER_FORMAT = "{0} {1}";

        /// <summary>
        /// The outbound event found by the last BaseUpdateCalendarEventOcurrences, or null if none
        /// was found. Description and both reminder properties read only this event, never the
        /// inbound one.
        /// </summary>
        private CalendarEvent calendarEventOutbound;

        private bool _addedToCalendar;

        #endregion

        #region Abstract

        /// <summary>
        /// Receives false from the create command and true from the edit command.
        /// </summary>
        protected abstract Task AddToCalendarBooking(bool isEdit);

        protected abstract Task DeleteEventFromCalendar();

        protected abstract Task UpdateCalendarEventOcurrences();

        #endregion

        #region Properties

        public virtual bool IsCalendarAddButtonVisible
        {
            // Hidden once an event was found for either leg.
            get => !AddedToCalendar;
        }

        public bool AddedToCalendar
        {
            get => _addedToCalendar;
            set => SetProperty(ref _addedToCalendar, value);
        }

        public string Description
        {
            // Falls back to the empty label until an outbound event has been found.
            get => calendarEventOutbound?.Description ?? AppResources.Empty_Label;
        }

        public string Reminder1
        {
            // Uses the Hours component of the first reminder's TimeBefore if it is above zero,
            // otherwise its Days component. For example, 2 hours gives "2" plus the hours label.
            // One day has an Hours component of 0, so it gives "1" plus the days label. Because
            // Hours is only the 0–23 part, 1 day 3 hours shows "3" plus the hours label.
            get => calendarEventOutbound?.Reminders?.Count > 0 ?
                calendarEventOutbound.Reminders[0].TimeBefore.Hours > 0 ?
                string.Format(CALENDAR_REMINDER_FORMAT, calendarEventOutbound?.Reminders[0].TimeBefore.Hours, StaffAppResources.Reminder_Hours) :
                string.Format(CALENDAR_REMINDER_FORMAT, calendarEventOutbound?.Reminders[0].TimeBefore.Days, StaffAppResources.Reminder_Days)
                : AppResources.Empty_Label;
        }

        public string Reminder2
        {
            // Same rule as Reminder1, applied to the second reminder. It needs at least two
            // reminders to show anything but the empty label.
            get => calendarEventOutbound?.Reminders?.Count > 1 ?
                calendarEventOutbound.Reminders[1].TimeBefore.Hours > 0 ?
                string.Format(CALENDAR_REMINDER_FORMAT, calendarEventOutbound?.Reminders[1].TimeBefore.Hours, StaffAppResources.Reminder_Hours) :
                string.Format(CALENDAR_REMINDER_FORMAT, calendarEventOutbound?.Reminders[1].TimeBefore.Days, StaffAppResources.Reminder_Days)
                : AppResources.Empty_Label;
        }

        /// <summary>
        /// Command to add BookingEvent to calendar
        /// </summary>
        public IMvxAsyncCommand CmdCreateEventToCalendar
        {
            // Each get builds a new command. Its CanExecute reports false while IsBusy is set.
            get => new MvxAsyncCommand(DoCreateEventToCalendarBooking, () => !IsBusy);
        }

        /// <summary>
        /// Command to Edit BookingEvent to calendar
        /// </summary>
        public IMvxAsyncCommand CmdEditEventToCalendar
        {
            get => new MvxAsyncCommand(DoEditEventToCalendarBooking, () => !IsBusy);
        }

        /// <summary>
        /// Command to Remove Booking from calendar
        /// </summary>
        public IMvxAsyncCommand CmdDeleteEventFromCalendar
        {
            get => new MvxAsyncCommand(DoDeleteEventFromCalendarBookking, () => !IsBusy);
        }

        #endregion

        #region Methods 

        /// <summary>
        /// Common Logic that all view model inheriting BaseBookingViewModel should call to add Booking event from the calendar
        /// </summary>
        /// <returns></returns>
        protected async Task DoCreateEventToCalendarBooking()
        {
            // False opens the dialog in create mode, with no existing event passed in.
            await AddToCalendarBooking(false);
        }

        protected async Task DoEditEventToCalendarBooking()
        {
            // True makes BaseAddToCalendarBooking prefill the dialog from the first stored
            // calendar event.
            await AddToCalendarBooking(true);
        }

        protected async Task DoDeleteEventFromCalendarBookking()
        {
            // Delegates to the subclass, which normally calls BaseDeleteEventFromCalendar with its
            // booking.
            await DeleteEventFromCalendar();
        }

        /// <summary>
        /// All logic to add an event to calendar
        /// </summary>
        /// <returns></returns>
        protected async Task BaseAddToCalendarBooking(bool isEdit, dynamic inputParameter)
        {
            await TryCalendarRun(async () =>
            {
                // The constructor is chosen by runtime type. Any input that is not a
                // StandbyRequestBuilderModel goes through an "as" cast to ResponseTravelModel,
                // which yields null for other types.
                BookingAddToCalendarModel bookingAddToCalendarModel = inputParameter is StandbyRequestBuilderModel ?
                        new BookingAddToCalendarModel(inputParameter as StandbyRequestBuilderModel) : new BookingAddToCalendarModel(inputParameter as ResponseTravelModel);

                // Edit mode reads CalendarEvents[0], so at least one event must already have been
                // stored by BaseUpdateCalendarEventOcurrences. Otherwise the index fails.
                AddBookingToCalendarDialogParams model = !isEdit ?
                        new AddBookingToCalendarDialogParams(bookingAddToCalendarModel) : new AddBookingToCalendarDialogParams(bookingAddToCalendarModel, inputParameter.CalendarEvents[0]);

                // The last argument is the callback that writes the events. Title and button text
                // switch between edit and create wording.
                await _staffMessageService.ShowAddBookingToCalendarDialogConfirmation(
                                model,
                                isEdit ? AppResources.Edit_Event_Title : AppResources.Create_Event_Title,
                                AppResources.Cancel,
                                null,
                                isEdit ? AppResources.Update_Event_Button : AppResources.Create_Event_Button,
                                async () =>
                                {
                                    //Set Busy and animate add event button
                                    model.IsBusy = true;

                                    //Set Event Properties
                                    model.BookingCalendarEvents[0].CalendarEvent.Description = model.Description;
                                    // The same description and reminders from the dialog are
                                    // copied to each leg's event.
                                    model.BookingCalendarEvents[0].CalendarEvent.Reminders = model.Reminders;

                                    //Create outbound event
                                    if (bookingAddToCalendarModel.Status != TravelStatus.Cancelled)
                                        await _calendarService.AddOrUpdateEventAsync(Calendar, model.BookingCalendarEvents[0].CalendarEvent);

                                    // The return leg's event is written only for round trips. A
                                    // cancelled booking writes no events but still runs the
                                    // refresh below, so the displayed state matches the calendar.
                                    if (model.IsRoundTrip && (bookingAddToCalendarModel.Status != TravelStatus.Cancelled))
                                    {
                                        //Set Event Properties
                                        model.BookingCalendarEvents[1].CalendarEvent.Description = model.Description;
                                        model.BookingCalendarEvents[1].CalendarEvent.Reminders = model.Reminders;

                                        // After writing, the callback calls
                                        // UpdateCalendarEventOcurrences to search the calendar
                                        // again and refresh AddedToCalendar and the reminder
                                        // labels.
                                        await _calendarService.AddOrUpdateEventAsync(Calendar, model.BookingCalendarEvents[1].CalendarEvent);
                                    }
                                    
                                    //Update calendar event occurrences
                                    await UpdateCalendarEventOcurrences();
                                    
                                    //Release busy and animate add event button
                                    model.IsBusy = false;
                                }
                            );
            }, false, true);
        }

        /// <summary>
        /// Appends each found event to inputParameter.CalendarEvents without clearing it first.
        /// Repeated calls can therefore add the same event more than once unless the caller resets
        /// the list.
        /// </summary>
        protected async Task BaseUpdateCalendarEventOcurrences(dynamic inputParameter)
        {
            CalendarEvent calendarEventInbound = null;

            //Find outbound calendar event
            TimeSpan outboundDepartureTime = getTimetable(inputParameter.OutboundFlight.Timetable?.Split(TIMETABLE_SEPARATOR)[0].Trim());
            // The timetable is split on '-' and each side is trimmed. For example, "10:30 - 12:45"
            // gives 10:30 for departure and 12:45 for arrival. A null Timetable stops the whole
            // chain, so getTimetable receives null and returns midnight.
            TimeSpan outboundArrivalTime = getTimetable(inputParameter.OutboundFlight.Timetable?.Split(TIMETABLE_SEPARATOR)[1].Trim());

            // The time of day comes only from the timetable. The date part of Departure and
            // Arrival is kept and its own time is dropped.
            var outboundDeparture = inputParameter.OutboundFlight.Departure.Date + outboundDepartureTime;
            var outboundArrival = inputParameter.OutboundFlight.Arrival.Date + outboundArrivalTime;

            // Airport names come from OriginAirport and DestinationAirport on standby requests,
            // and from Origin and Destination on travel responses.
            var outboundEventName = string.Format(CALENDAR_EVENT_NAME_FORMAT,
                                        inputParameter is StandbyRequestBuilderModel ? inputParameter.OriginAirport.DisplayText : inputParameter.Origin.DisplayText,
                                        inputParameter is StandbyRequestBuilderModel ? inputParameter.DestinationAirport.DisplayText : inputParameter.Destination.DisplayText,
                                        outboundDeparture.ToString(DATETIME_FORMAT),
                                        outboundArrival.ToString(DATETIME_FORMAT));

            // The lookup uses the rebuilt name together with the exact start and end times.
            calendarEventOutbound = await FindEventExistsAsync(outboundEventName, outboundDeparture, outboundArrival);

            if (calendarEventOutbound != null)
                inputParameter.CalendarEvents.Add(calendarEventOutbound);

            //Add inbound calendar event if exists
            if (inputParameter.InboundFlight != null)
            {
                TimeSpan inboundDepartureTime = getTimetable(inputParameter.InboundFlight.Timetable?.Split(TIMETABLE_SEPARATOR)[0].Trim());
                TimeSpan inboundArrivalTime = getTimetable(inputParameter.InboundFlight.Timetable?.Split(TIMETABLE_SEPARATOR)[1].Trim());

                var inboundDeparture = inputParameter.InboundFlight.Departure.Date + inboundDepartureTime;
                var inboundArrival = inputParameter.InboundFlight.Arrival.Date + inboundArrivalTime;

                // The return leg swaps the places, so its name runs from destination to origin.
                var inboundEventName = string.Format(CALENDAR_EVENT_NAME_FORMAT,
                                            inputParameter is StandbyRequestBuilderModel ? inputParameter.DestinationAirport.DisplayText : inputParameter.Destination.DisplayText,
                                            inputParameter is StandbyRequestBuilderModel ? inputParameter.OriginAirport.DisplayText : inputParameter.Origin.DisplayText,
                                            inboundDeparture.ToString(DATETIME_FORMAT),
                                            inboundArrival.ToString(DATETIME_FORMAT));

                calendarEventInbound = await FindEventExistsAsync(inboundEventName, inboundDeparture, inboundArrival);

                if (calendarEventInbound != null)
                    inputParameter.CalendarEvents.Add(calendarEventInbound);
            }

            //Set value for display calendar info component
            AddedToCalendar = calendarEventOutbound != null || calendarEventInbound != null;

            // Description and the reminders are computed from calendarEventOutbound, so they must
            // be re-announced for bound views to refresh.
            RaisePropertiesChanged(nameof(AddedToCalendar),
                                    nameof(IsCalendarAddButtonVisible),
                                    nameof(Description),
                                    nameof(Reminder1),
                                    nameof(Reminder2));
        }

        /// <summary>
        /// All logic to remove the events from calendar
        /// </summary>
        /// <returns></returns>
        protected async Task BaseDeleteEventFromCalendar(dynamic inputParameter)
        {
            // Runs only when the booking already holds events, so a booking with none is left
            // untouched.
            await TryRun(async () =>
            {
                //Remove calendar events from calendar only if there are any
                if (inputParameter.CalendarEvents != null && inputParameter.CalendarEvents.Count > 0)
                {
                    // Events are deleted one after another, and each deletion's success is
                    // collected.
                    List<bool> deleteResults = new List<bool>(inputParameter.CalendarEvents.Count);

                    foreach (var calendarEvent in inputParameter.CalendarEvents)
                        deleteResults.Add(await _calendarService.DeleteEventAsync(Calendar, calendarEvent));

                    // State is cleared only if every deletion returned true. After a partial
                    // failure, CalendarEvents and AddedToCalendar keep their values.
                    if (!deleteResults.Any(x => x == false))
                    {
                        AddedToCalendar = false;
                        RaisePropertiesChanged(nameof(AddedToCalendar));

                        _snackBarService.ShowSnack(StaffAppResources.Delete_Event_To_Calendar_Successfuly, snackColor: Color.FromHex("#999900"));

                        //Remove calendar events
                        inputParameter.CalendarEvents = new List<CalendarEvent>();
                    }

                    //Send properties changes to View
                    RaisePropertiesChanged(nameof(AddedToCalendar),
                                            nameof(IsCalendarAddButtonVisible));
                }
            }, false, true);
        }


        /// <summary>
        /// Return the timetable in TimeSpan format, necessary to set in CalendarEvent
        /// </summary>
        /// <param name="timetable"></param>
        /// <returns></returns>
        private TimeSpan getTimetable(string timetable)
        {
            // Null becomes TimeSpan.Zero's text, "00:00:00", which parses back to zero. Text that
            // TimeSpan.Parse cannot read throws a FormatException.
            return TimeSpan.Parse(timetable ?? TimeSpan.Zero.ToString());
        }

        #endregion
    }
}
