/*
 * Keeps one set of selection and day-state lists and pushes them into every registered
 * StaffCalendar. Each calendar is hooked to its render-end event, so blank, festive and
 * confirmed-holiday days are re-applied every time it finishes drawing. Refresh, ResetButtons and
 * the handler all run these three passes in the same order. Selection queries and background
 * updates walk all registered calendars, using SelectedDates[0] as the range start and LastButton
 * as the end. Only the first registered calendar gets today's style.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Forms.Controls.Calendar;
using Gardaria.Employee.Staff.Holidays.Entities.Response;
using Gardaria.Employee.Staff.MVVM.Models;
using System.Collections.ObjectModel;
using Gardaria.Employee.Staff.Entities.DataModel.Holidays;

namespace Gardaria.Employee.Staff.Forms.Controls.Calendar.Helpers
{
    public class CalendarSelectHelper
    {
        #region Properties

        /// <summary>
        /// When true, ApplyBlankDays sends BlanckDaysRoundTripList instead of BlankDays.
        /// </summary>
        public bool IsRoundTrip { get; set; }
        public int MaxSelectNumber { get; set; }
        /// <summary>
        /// SetLastButtonBackground matches this button's date against each calendar's buttons;
        /// while it is null, nothing matches.
        /// </summary>
        public StaffCalendarButton LastButton { get; set; }
        public DateTime FirstHolidayDayAvailable { get; set; }
        public List<DateTime> SelectedDates { get; set; }
        public List<StaffCalendar> CalendarList { get; set; }

        public ObservableCollection<DateTime> BlankDays { get; set; }
        public ObservableCollection<ResponseFestiveCalendarDto> FestiveDays { get; set; }
        public ObservableCollection<DateTime> BlanckDaysRoundTripList { get; set; }
        public ObservableCollection<Holiday> ConfirmedHolidays { get; internal set; }

        #endregion Properties

        #region Constructors

        public CalendarSelectHelper()
        {
            // Every collection is created here, so the apply passes never receive null lists;
            // FirstHolidayDayAvailable starts at today.
            SelectedDates = new List<DateTime>();
            CalendarList = new List<StaffCalendar>();
            BlankDays = new ObservableCollection<DateTime>();
            FestiveDays = new ObservableCollection<ResponseFestiveCalendarDto>();
            ConfirmedHolidays = new ObservableCollection<Holiday>();
            BlanckDaysRoundTripList = new ObservableCollection<DateTime>();
            FirstHolidayDayAvailable = DateTime.Today;
        }

        #endregion Constructors

        #region Methods

        public void RegisterCalendar(StaffCalendar calendar)
        {
            // The handler is attached before the duplicate check, so a calendar whose start date
            // is already listed is still styled on render but is not added.
            calendar.OnEndRenderCalendar
                += Calendar_OnEndRenderCalendar;

            if (!CalendarList.Where(x => x.StartDate.Date == calendar.StartDate.Date).Any())
            {
                CalendarList.Add(calendar);
            }
        }

        /// <summary>
        /// Gives the first button on the same calendar day as date that is also enabled, otherwise
        /// null; date must have a value once any button has a date.
        /// </summary>
        public CalendarButton FindButtonClicked(
            StaffCalendar calendar, DateTime? date) => calendar.Buttons.Find(b =>
            {
                if (b.Date.HasValue)
                {
                    if (b.Date.Value.Date == date.Value.Date)
                    {
                        return b.IsEnabled;
                    }
                }
                return false;
            });

        public List<CalendarButton> FindSelectedButtons()
        {
            List<CalendarButton> selectedButtonClicked = new List<CalendarButton>();
            foreach (var calendar in CalendarList)
            {
                // Results keep CalendarList order, then button order within each calendar.
                selectedButtonClicked.AddRange(calendar.Buttons.FindAll(b => b.IsSelected));
            }
            return selectedButtonClicked;
        }


        public void SetMiddleButtonsBackground(DateTime date)
        {
            foreach (var calendar in CalendarList)
            {
                // Both bounds are exclusive and compare full DateTime values; for example, with
                // SelectedDates[0] on 3 May and date on 7 May, only 4, 5 and 6 May match.
                // SelectedDates must not be empty, and dateless buttons never match.
                var middleButtonsClicked = calendar.Buttons.FindAll(b => b.Date > SelectedDates[0] && b.Date < date);
                calendar.SetMiddleButtonsBackground(middleButtonsClicked);
            }
        }

        public void SetLastButtonBackground()
        {
            foreach (var calendar in CalendarList)
            {
                var lastButton = calendar.Buttons.Find(b => b.Date != null && this.LastButton != null && b.Date.Value.Date == this.LastButton.Date.Value.Date);

                if (lastButton != null)
                {
                    // The cast expects the calendar's buttons to be StaffCalendarButton instances.
                    calendar.SetLastButtonsBackground((StaffCalendarButton)lastButton);
                }
            }
        }


        internal void Refresh(object item)
        {
            if (item is TravelsSchedulerItem selectedTravel)
            {
                // Only a TravelsSchedulerItem triggers anything; First throws if no registered
                // calendar starts on the travel's start date.
                var calendar = CalendarList.Where(x => x.StartDate.Date == selectedTravel.StartDate.Date).First();
                ApplyBlankDays(calendar);
                ApplyFestiveDaysAndFirstHolidayDayAvailable(calendar);
                ApplyConfirmedHolidaysDays(calendar);
            }
        }

        public void ResetButtons()
        {
            foreach (var calendar in CalendarList)
            {
                // Buttons are reset first, so their states come from the lists rather than from an
                // earlier selection.
                calendar.Buttons.ForEach(calendar.ResetButton);

                ApplyBlankDays(calendar);
                ApplyFestiveDaysAndFirstHolidayDayAvailable(calendar);
                ApplyConfirmedHolidaysDays(calendar);
            }

            // First throws when no calendar has been registered.
            CalendarList.First()
                .ApplyTodayStyle();
        }

        public void ApplyBlankDays(StaffCalendar calendar)
        {
            if (IsRoundTrip)
            {
                calendar.ApplyBlankDays(BlanckDaysRoundTripList.ToList());
                return;
            }

            calendar.ApplyBlankDays(BlankDays.ToList());
        }

        public void ApplyFestiveDaysAndFirstHolidayDayAvailable(StaffCalendar calendar)
        {
            calendar.ApplyFestiveDaysAndFirstHolidayDayAvailable(
                FestiveDays.ToList(), FirstHolidayDayAvailable);
        }

        public void ApplyConfirmedHolidaysDays(StaffCalendar calendar)
        {
            calendar.ApplyConfirmedHolidaysDays(
                ConfirmedHolidays.ToList());
        }

        #endregion Methods

        #region Handlers
        private void Calendar_OnEndRenderCalendar(
            object sender, EventArgs e)
        {
            ApplyBlankDays((StaffCalendar)sender);
            ApplyFestiveDaysAndFirstHolidayDayAvailable(
                (StaffCalendar)sender);

            ApplyConfirmedHolidaysDays((StaffCalendar)sender);

            // Compares references against the first registered calendar, matching ResetButtons, so
            // today's style lands on one calendar only.
            if (CalendarList.ElementAt(0) == (StaffCalendar)sender)
            {
                ((StaffCalendar)sender).ApplyTodayStyle();
            }
        }
        #endregion
    }
}
