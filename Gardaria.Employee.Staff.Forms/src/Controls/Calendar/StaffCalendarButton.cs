using Gardaria.Employee.Forms.Controls.Calendar;

namespace Gardaria.Employee.Staff.Forms.Controls.Calendar
{
    /// <summary>
    /// Calendar button that also tracks a double selection flag and an optional cached SVG image.
    /// </summary>
    public class StaffCalendarButton: CalendarButton
    {
        public bool IsDoubleSelected { get; set; }

        public FFImageLoading.Svg.Forms.SvgCachedImage CachedImage { get; set; }

        /// <summary>
        /// Where the day's text sits in the button, across and up and down; centred unless set.
        /// </summary>
        public Xamarin.Forms.TextAlignment HorizontalContentAlignment { get; set; } = Xamarin.Forms.TextAlignment.Center;

        public Xamarin.Forms.TextAlignment VerticalContentAlignment { get; set; } = Xamarin.Forms.TextAlignment.Center;

        public StaffCalendarButton()
        {
        }
    }
}
