/*
 * Builds the per-item template for a list of calendars: each cell shows a centred month and year
 * header above a StaffCalendar. The header and calendar bind to the cell's item, except the select
 * helper, which binds to the page. FindResource supplies styles, colours and converters, checking
 * the page's resources before the application's.
 */
using System.Globalization;
using Gardaria.Employee.Forms.Controls.Calendar;
using Gardaria.Employee.Staff.Forms.Controls.Calendar;
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Gardaria.Employee.Staff.MVVM.Models.Enums;
using Gardaria.Employee.Staff.MVVM.ViewModels.Travels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CalendarControl = Gardaria.Employee.Forms.Controls.Calendar.Calendar;

namespace Gardaria.Employee.Staff.Forms.Pages.Travels.RequestStandby
{
    public partial class TravelsCalendarPage : BaseStaffPage
    {
        private DataTemplate CreateCalendarTemplate()
        {
            // The factory runs for every cell created, so each cell gets its own labels and
            // calendar, and bindings without an explicit source resolve against that cell's item.
            return new DataTemplate(() =>
            {
                var monthLabel = new Label
                {
                    Margin = new Thickness(0, 20, 3, 20),
                    HorizontalTextAlignment = TextAlignment.Center,
                    Style = FindResource<Style>("LabelEighteenMedium"),
                    TextColor = FindResource<Color>("SectTitleColor")
                };
                // The month label's right margin of 3 is the only gap between the month and the
                // year text in the horizontal header.
                monthLabel.SetBinding(Label.TextProperty, "Month");

                var yearLabel = new Label
                {
                    Margin = new Thickness(0, 20),
                    HorizontalTextAlignment = TextAlignment.Center,
                    Style = FindResource<Style>("LabelEighteen"),
                    TextColor = FindResource<Color>("SectTitleColor")
                };
                yearLabel.SetBinding(Label.TextProperty, "Year");

                var headerLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.Center
                };
                headerLayout.Children.Add(monthLabel);
                headerLayout.Children.Add(yearLabel);

                var calendar = new StaffCalendar
                {
                    StyleId = "Calendar",
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    EnableTitleMonthYearView = true
                };
                // Height is taken from the item's CalendarHeight, so each item controls how tall
                // its calendar is.
                calendar.SetBinding(VisualElement.HeightRequestProperty, "CalendarHeight");
                calendar.SetBinding(CalendarControl.StartDateProperty, "StartDate");
                calendar.SetBinding(CalendarControl.MonthYearMaxDateProperty, "MonthYearMaxDate");
                calendar.SetBinding(CalendarControl.MonthYearMinDateProperty, "MonthYearMinDate");
                // ViewType reaches the calendar only through this converter, which FindResource
                // must find, or the template fails when a cell is built.
                calendar.SetBinding(CalendarControl.ViewTypeProperty,
                    new Binding("ViewType", converter: FindResource<IValueConverter>("SchedulerViewModelToCalendarPageConverter")));
                calendar.SetBinding(CalendarControl.MonthButtonCommandProperty, "CmdSelectedMonth");
                calendar.SetBinding(CalendarControl.DateCommandProperty, "CmdSelectedDay");
                calendar.SetBinding(CalendarControl.StartDayProperty, "StartDay");
                // These display options use SetValue rather than bindings, so every cell gets the
                // same fixed values whatever its item holds.
                calendar.SetValue(CalendarControl.ShowWeekSeparatorProperty, false);
                calendar.SetValue(CalendarControl.NavigateToMonthInMonthYearViewProperty, false);
                calendar.SetValue(CalendarControl.ShowNumberOfWeekProperty, false);
                calendar.SetValue(CalendarControl.WeekdaysShowProperty, false);
                calendar.SetValue(CalendarControl.DatesBackgroundColorProperty, Color.Transparent);
                // With source set to this, SelectHelper reads the page's CalendarSelectHelper, not
                // a property of the item.
                calendar.SetBinding(StaffCalendar.SelectHelperProperty, new Binding("CalendarSelectHelper", source: this));
                // The item's Events list is turned into the calendar's special dates by the
                // converter.
                calendar.SetBinding(CalendarControl.SpecialDatesProperty,
                    new Binding("Events", converter: FindResource<IValueConverter>("SchedulerEventToSpecialDateConverter")));

                var contentLayout = new StackLayout
                {
                    Padding = new Thickness(30, 5, 30, 5)
                };
                contentLayout.Children.Add(headerLayout);
                contentLayout.Children.Add(calendar);

                return new ViewCell { View = contentLayout };
            });
        }

        private T FindResource<T>(string key)
        {
            // A key in the page's own dictionary overrides the same key in the application
            // dictionary; a value of another type makes the cast throw.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return (T)value;
            }

            // The application dictionary's indexer throws when the key is absent there too.
            return (T)Application.Current.Resources[key];
        }
    }
}
