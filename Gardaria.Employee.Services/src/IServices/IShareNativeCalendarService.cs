/*
 * Declares exporting events to a native calendar from either of two calendar models, given a
 * calendar name, a hex colour and a completion action.
 */
using System;
using System.Threading.Tasks;
using Gardaria.Employee.Notify.Entities.DataModel.Scheduler.Base;

namespace Gardaria.Employee.Services.IServices
{
    public interface IShareNativeCalendarService
    {
        Task ExportEventsToNative(Schedule scheduler, string calendarName, string hexColor, Action whenFinish);
        Task ExportEventsToNative(WelsaLin.Domain.Calendar.ValueObject.Base.Calendar scheduler, string calendarName, string hexColor, Action whenFinish);
    }
}
