/*
 * Copies a schedule's activities into a named device calendar after asking for calendar read and
 * write permission through an IPermissionsService taken from the MvvmCross IoC container. Both
 * overloads run the same steps for two schedule types. They check permissions, find the calendar
 * by exact name or create it with the given color, delete the events already stored between the
 * first and last scheduled day, add one event per activity, and finally invoke whenFinish. Because
 * existing events in that span are removed first, exporting the same schedule again replaces its
 * events instead of adding copies.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Calendars;
using Plugin.Calendars.Abstractions;
using Gardaria.Employee.Notify.Entities.DataModel.Scheduler.Base;
using Gardaria.Employee.Services.IServices;
using Xamarin.Essentials;

namespace Gardaria.Employee.Notify.MVVM.Services
{
    public class ShareNativeCalendarService : IShareNativeCalendarService
    {
        public async Task ExportEventsToNative(Schedule scheduler, string calendarName, string hexColor, Action whenFinish)
        {
            // The service is resolved on each call rather than injected, so the IoC container must
            // have IPermissionsService registered before an export runs.
            IPermissionsService permissionService = MvvmCross.Mvx.IoCProvider.Resolve<IPermissionsService>();

            bool calendarReadPermission = await permissionService.RequestPermission(new Permissions.CalendarRead());
            bool calendarWritePermission = await permissionService.RequestPermission(new Permissions.CalendarWrite());

            // Both permissions are required. whenFinish runs before the throw, so a completion
            // handler still fires when either permission is denied, and the exception carries the
            // localized no-permissions message.
            if (!calendarReadPermission || !calendarWritePermission)
            {
                whenFinish?.Invoke();
                throw new Exception(Notify.Resources.AppResources.Scheduler_Export_Native_NoPermissions);
            }

            var systemCalendars = await CrossCalendars.Current.GetCalendarsAsync();
            // Calendars are matched by exact, case-sensitive Name, and if several share that name
            // the first one returned is used.
            var calendar = systemCalendars.FirstOrDefault(o => o.Name == calendarName);

            if (calendar is null)
            {
                await CrossCalendars.Current.AddOrUpdateCalendarAsync(
                    new Calendar
                    {
                        Name = calendarName,
                        Color = hexColor
                    });

                // The calendar list is fetched again after creation so the later calls use the
                // instance the plugin returns. If the calendar still cannot be found by name, the
                // export stops with an exception and whenFinish is not invoked.
                systemCalendars = await CrossCalendars.Current.GetCalendarsAsync();
                calendar = systemCalendars.FirstOrDefault(o => o.Name == calendarName);

                if (calendar is null)
                {
                    throw new Exception("Could not create calendar " + calendarName);
                }
            }

            // Days are sorted so the first and last entries give the span to clear. For example,
            // with days on the 3rd and 5th, events from the 3rd up to the 6th are read and each
            // one is deleted, including events in that window that this export did not create.
            var days = scheduler.Days.OrderBy(d => d.Day).ToList();
            var events =
                await CrossCalendars.Current.GetEventsAsync(calendar, days.FirstOrDefault().Day, days.LastOrDefault().Day.AddDays(1));
            foreach (var e in events)
            {
                await CrossCalendars.Current.DeleteEventAsync(calendar, e);
            }

            foreach (var day in days)
            {
                foreach (var timeLine in day.Activities)
                {
                    var endActivity = timeLine.EndActivity;
                    // An activity whose end equals its begin is stretched by one second, so 09:00
                    // to 09:00 becomes 09:00 to 09:00:01 and no event is stored with zero length.
                    if (timeLine.BeginActivity == endActivity)
                        endActivity = endActivity.AddSeconds(1);

                    // TypeActivity is written into the event's Location field, and Title becomes
                    // the event name.
                    await CrossCalendars.Current.AddOrUpdateEventAsync(calendar,
                        new CalendarEvent()
                        {
                            Start = timeLine.BeginActivity,
                            End = endActivity,
                            AllDay = timeLine.IsAllDayEvent,
                            Description = timeLine.Description,
                            Name = timeLine.Title,
                            Location = timeLine.TypeActivity
                        });
                }
            }

            whenFinish?.Invoke();
        }
        
        /// <summary>
        /// Runs the same steps as the overload above, applied to a WelsaLin calendar value object
        /// whose Days and Activities expose the same members.
        /// </summary>
        public async Task ExportEventsToNative(WelsaLin.Domain.Calendar.ValueObject.Base.Calendar scheduler, string calendarName, string hexColor, Action whenFinish)
    {
        IPermissionsService permissionService = MvvmCross.Mvx.IoCProvider.Resolve<IPermissionsService>();

        bool calendarReadPermission = await permissionService.RequestPermission(new Permissions.CalendarRead());
        bool calendarWritePermission = await permissionService.RequestPermission(new Permissions.CalendarWrite());

        if (!calendarReadPermission || !calendarWritePermission)
        {
            whenFinish?.Invoke();
            throw new Exception(Notify.Resources.AppResources.Scheduler_Export_Native_NoPermissions);
        }

        var systemCalendars = await CrossCalendars.Current.GetCalendarsAsync();
        var calendar = systemCalendars.FirstOrDefault(o => o.Name == calendarName);

        if (calendar is null)
        {
            await CrossCalendars.Current.AddOrUpdateCalendarAsync(
                new Calendar
                {
                    Name = calendarName,
                    Color = hexColor
                });

            systemCalendars = await CrossCalendars.Current.GetCalendarsAsync();
            calendar = systemCalendars.FirstOrDefault(o => o.Name == calendarName);

            if (calendar is null)
            {
                throw new Exception("Could not create calendar " + calendarName);
            }
        }

        var days = scheduler.Days.OrderBy(d => d.Day).ToList();
        var events =
            await CrossCalendars.Current.GetEventsAsync(calendar, days.FirstOrDefault().Day, days.LastOrDefault().Day.AddDays(1));
        foreach (var e in events)
        {
            await CrossCalendars.Current.DeleteEventAsync(calendar, e);
        }

        foreach (var day in days)
        {
            foreach (var timeLine in day.Activities)
            {
                var endActivity = timeLine.EndActivity;
                if (timeLine.BeginActivity == endActivity)
                    endActivity = endActivity.AddSeconds(1);

                await CrossCalendars.Current.AddOrUpdateEventAsync(calendar,
                    new CalendarEvent()
                    {
                        Start = timeLine.BeginActivity,
                        End = endActivity,
                        AllDay = timeLine.IsAllDayEvent,
                        Description = timeLine.Description,
                        Name = timeLine.Title,
                        Location = timeLine.TypeActivity
                    });
            }
        }

        whenFinish?.Invoke();
    }
}

}
