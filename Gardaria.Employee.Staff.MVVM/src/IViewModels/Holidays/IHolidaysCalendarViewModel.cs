using System;
using System.Collections.ObjectModel;
using Gardaria.Employee.Staff.Holidays.Entities.Response;
using Gardaria.Employee.Staff.MVVM.Models;
using Holiday = Gardaria.Employee.Staff.Entities.DataModel.Holidays.Holiday;

namespace Gardaria.Employee.Staff.MVVM.IViewModels.Holidays
{
    /// <summary>
    /// Contract for the calendar where a holiday range is picked and requested. The page hands
    /// these to its calendar control whenever one of them changes.
    /// </summary>
    public interface IHolidaysCalendarViewModel
    {
        ObservableCollection<TravelsSchedulerItem> CalendarsList { get; }
        ObservableCollection<Holiday> ConfirmedHolidays { get; }
        ObservableCollection<ResponseFestiveCalendarDto> FestiveDaysList { get; }
        DateTime FirstDayAvailable { get; set; }
    }
}
