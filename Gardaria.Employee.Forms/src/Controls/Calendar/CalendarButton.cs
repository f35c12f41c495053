using System;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Calendar
{
    /// <summary>
    /// A day (or month, or year) of the calendar: the date it stands for (null while it shows
    /// nothing) and how it is shown. The platform draws <see cref="BackgroundPattern"/> behind the
    /// text.
    /// </summary>
    public class CalendarButton : Button
    {
        public static readonly BindableProperty DateProperty = BindableProperty.Create(nameof(Date), typeof(DateTime?), typeof(CalendarButton), null);

        public static readonly BindableProperty IsSelectedProperty = BindableProperty.Create(nameof(IsSelected), typeof(bool), typeof(CalendarButton), false);

        public static readonly BindableProperty IsOutOfMonthProperty = BindableProperty.Create(nameof(IsOutOfMonth), typeof(bool), typeof(CalendarButton), false);

        public static readonly BindableProperty BackgroundPatternProperty = BindableProperty.Create(nameof(BackgroundPattern), typeof(BackgroundPattern), typeof(CalendarButton), null);

        public DateTime? Date
        {
            get => (DateTime?)GetValue(DateProperty);
            set => SetValue(DateProperty, value);
        }

        public bool IsSelected
        {
            get => (bool)GetValue(IsSelectedProperty);
            set => SetValue(IsSelectedProperty, value);
        }

        /// <summary>
        /// The day belongs to the month before or after the one shown.
        /// </summary>
        public bool IsOutOfMonth
        {
            get => (bool)GetValue(IsOutOfMonthProperty);
            set => SetValue(IsOutOfMonthProperty, value);
        }

        public BackgroundPattern BackgroundPattern
        {
            get => (BackgroundPattern)GetValue(BackgroundPatternProperty);
            set => SetValue(BackgroundPatternProperty, value);
        }

        /// <summary>
        /// The day is in the past.
        /// </summary>
        public bool IsOld => Date.HasValue && Date.Value.Date < DateTime.Today;

        /// <summary>
        /// The day is a bank holiday.
        /// </summary>
        public bool FestiveDay { get; set; }

        /// <summary>
        /// The text shown, set without the layout measuring the button again.
        /// </summary>
        public string TextWithoutMeasure
        {
            get => Text;
            set
            {
                BatchBegin();
                Text = value;
                BatchCommit();
            }
        }
    }
}
