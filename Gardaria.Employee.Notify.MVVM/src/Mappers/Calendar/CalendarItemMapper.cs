/*
 * Maps domain calendar days and activities into the app's calendar models, attaching to each day
 * the activities that begin on it. Flight activities also get their flight details mapped, along
 * with the activity's color, its positional flag and the current user's training code from the
 * crew list.
 */
using System.Collections.Generic;
using System.Linq;

using Gardaria.Employee.Notify.MVVM.Models.Calendar;

using AppCalendar = WelsaLin.Domain.Calendar.ValueObject;
using AppFlightsActivity = WelsaLin.Domain.Calendar.ValueObject.Activities;

using Gardaria.Employee.Entities.DataModel.Users;

namespace Gardaria.Employee.Notify.MVVM.Mappers.Calendar
{
    public static class CalendarItemMapper
    {
        public static IEnumerable<CalendarItem> ToModel(this IEnumerable<AppCalendar.Base.CalendarDay> context, EmployeeUser user)
        {

            // Every activity is mapped first and then regrouped below by its BeginActivity, not by
            // the day that listed it.
            var listActivity = context.SelectMany(d => d.Activities).Select(day => day.ToModel(user)).ToList();

            var CalendarDays = context.Select(x => x.ToModel()).ToList();

            foreach (var day in CalendarDays)
            {

                // Only the date part is compared. An activity listed under the 4th but beginning
                // at 23:30 on the 3rd goes to the 3rd's item, or to no item if the 3rd is absent.
                // Days that share a date get the same activities.
                day.Activities = listActivity.Where(a => a.BeginActivity.Date == day.Day.Date).ToList();

            }

            return CalendarDays;

        }

        public static CalendarItem ToModel(this AppCalendar.Base.CalendarDay context)
        {

            // Activities are not set here; the sequence overload fills them in. A null DayMemos
            // stays null.
            return new CalendarItem()
            {
                Day = context.Day,

                DayMemos = context.DayMemos?.Select(x => x.ToModel())?.ToList(),
            };

        }

        public static CalendarActivity ToModel(this AppCalendar.Base.Activity context, EmployeeUser user)
        {
            var activity = new CalendarActivity()
            {
                Title = context.Title,
                Color = context.Color,
                Description = context.Description,
                Group = context.Group,
                IsAllDayEvent = context.IsAllDayEvent,
                TotalTime = context.TotalTime,
                TypeActivity = context.TypeActivity,
                BeginActivity = context.BeginActivity,
                EndActivity = context.EndActivity,

                Activity = context,
            };

            if (context is AppFlightsActivity.FlightActivity flightActivity)
            {
                activity.IsExtended = flightActivity.IsExtended;
                
                activity.Flights = flightActivity.FlightDetails.Select(
                    f => ToModel(f, activity.Color, user)).ToList();

                // Each flight takes the parent activity's positional flag, and its color through
                // the mapper below.
                foreach (var s in activity.Flights)
                    s.IsPositional = flightActivity.IsPositional;
            }
            return activity;
        }

        public static CalendarFlight ToModel(WelsaLin.Domain.Flights.ValueObject.Base.FlightExtended context, string color, EmployeeUser user)
        {
            // Both settings-based times must have values, since .Value throws
            // InvalidOperationException on null. The training code is null when the user's crew id
            // is not in CrewDetails.
            return new CalendarFlight
            {
                Arrival = context.Arrival,
                Departure = context.Departure,
                Begin = context.ScheduledTimeOfDepartureBySettings.Value,
                End = context.ScheduledTimeOfArrivalBySettings.Value,
                Color = color,
                FlightNumber = context.FlightNumber,
                Flight = context,
                UserTrainingIndicator = context.CrewDetails.FirstOrDefault(crew => crew.CrewId == user.CrewData.CrewId)?.TrainingCode,
            };
        }

        public static CalendarDayMemo ToModel(this AppCalendar.Base.DayMemo context)
        {
            return new CalendarDayMemo
            {
                MemoData = context.MemoData,
                LineNumber = context.LineNumber,
                HideMemoData = context.HideMemoData,
            };
        }
    }
}
