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

        public StaffCalendarButton()
        {
        }
    }
}
