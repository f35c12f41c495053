/*
 * Builds, in code, the list cell that shows one calendar entry: a padded vertical stack holding a
 * centered month-and-year header above a StaffCalendar. Most visible values are bound to the
 * cell's binding context (Month, Year, CalendarHeight, StartDate, ViewType, StartDay, Events and
 * two commands), while the selection helper is bound to the page itself. Styles, colors and
 * converters come from FindStaticResource, which checks the page's resources before the
 * application's and throws when neither has the key. A missing resource therefore fails while the
 * template is being built.
 */
using System.Collections.Generic;
using Gardaria.Employee.Staff.Forms.Controls.Calendar;
using Xamarin.Forms;
using Grid = Xamarin.Forms.Grid;
using Label = Xamarin.Forms.Label;

namespace Gardaria.Employee.Staff.Forms.Pages.Holidays
{
    public partial class HolidaysCalendarPage : Pages.Base.BaseStaffPage
    {
        /// <summary>
        /// Each call builds a fresh ViewCell tree, so its bindings resolve against whatever
        /// BindingContext that cell is later given.
        /// </summary>
        private object LoadDataTemplate()
        {
            var cell = new ViewCell();

            var container = new StackLayout
            {
                Padding = new Thickness(30d, 5d, 30d, 5d)
            };

            var header = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center
            };

            // The right margin of 3 spaces the month from the year beside it, and the vertical
            // margins of 20 give the header its height.
            var monthLabel = new Label
            {
                Margin = new Thickness(0d, 20d, 3d, 20d),
                HorizontalTextAlignment = TextAlignment.Center,
                Style = (Style)FindStaticResource("LabelEighteenMedium"),
                TextColor = (Color)FindStaticResource("SectTitleColor")
            };
            monthLabel.SetBinding(Label.TextProperty, new Binding("Month"));
            header.Children.Add(monthLabel);

            var yearLabel = new Label
            {
                Margin = new Thickness(0d, 20d),
                HorizontalTextAlignment = TextAlignment.Center,
                Style = (Style)FindStaticResource("LabelEighteen"),
                TextColor = (Color)FindStaticResource("SectTitleColor")
            };
            yearLabel.SetBinding(Label.TextProperty, new Binding("Year"));
            header.Children.Add(yearLabel);

            container.Children.Add(header);

            var calendar = new StaffCalendar
            {
                StyleId = "Calendar",
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            calendar.SetBinding(VisualElement.HeightRequestProperty, new Binding("CalendarHeight"));
            calendar.SetBinding(StaffCalendar.StartDateProperty, new Binding("StartDate"));
            calendar.SetBinding(StaffCalendar.ViewTypeProperty,
                new Binding("ViewType", converter: (IValueConverter)FindStaticResource("SchedulerViewModelToCalendarPageConverter")));
            calendar.SetBinding(StaffCalendar.MonthButtonCommandProperty, new Binding("CmdSelectedMonth"));
            calendar.SetBinding(StaffCalendar.DateCommandProperty, new Binding("CmdSelectedDay"));
            calendar.SetBinding(StaffCalendar.StartDayProperty, new Binding("StartDay"));
            calendar.EnableTitleMonthYearView = true;
            calendar.SetValue(StaffCalendar.ShowWeekSeparatorProperty, false);
            calendar.SetValue(StaffCalendar.NavigateToMonthInMonthYearViewProperty, false);
            calendar.SetValue(StaffCalendar.ShowNumberOfWeekProperty, false);
            calendar.SetValue(StaffCalendar.WeekdaysShowProperty, false);
            calendar.SetValue(StaffCalendar.DatesBackgroundColorProperty, Color.Transparent);
            // The binding source is the page, not the cell's item, so every cell built here reads
            // the page's CalendarSelectHelper.
            calendar.SetBinding(StaffCalendar.SelectHelperProperty, new Binding("CalendarSelectHelper", source: this));
            calendar.SetBinding(StaffCalendar.SpecialDatesProperty,
                new Binding("Events", converter: (IValueConverter)FindStaticResource("SchedulerEventToSpecialDateConverter")));
            calendar.SetValue(StaffCalendar.MaxDateAvalaibleProperty, false);
            container.Children.Add(calendar);

            cell.View = container;
            return cell;
        }

        private object FindStaticResource(string key)
        {
            // Page resources are checked first, so a key defined both here and in the application
            // resolves to the page's value.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;

            var application = Application.Current;
            if (application?.Resources != null && application.Resources.TryGetValue(key, out value))
                return value;

            // The casts at the call sites also throw if a key holds a value of another type.
            throw new KeyNotFoundException($"StaticResource not found for key {key}");
        }
    }
}
