/*
 * Defines a compiled Xamarin.Forms dialog derived from the base add-to-calendar dialog that
 * exposes three fixed SVG file names as read-only properties.
 */
using Gardaria.Employee.Forms.Controls.Modals.Dialogs.QuestionDialogs.Base;
using Gardaria.Employee.Staff.Forms.Pages.Holidays.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Controls.Modals.Dialogs.QuestionDialogs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddHolidaysToCalendarDialog : BaseAddToCalendarDialog
    {
        public AddHolidaysToCalendarDialog()
        {
            // Builds the elements declared in the XAML markup, so it must run before any of them
            // are used.
            InitializeComponent();
        }

        /// <summary>
        /// Each property returns a constant, so its value never changes after construction.
        /// </summary>
        public string CalendarImage { get => "calendar-carrousel.svg"; }

        public string RequestDays { get => "beach_access_black_18_dp.svg"; }
        
        public string ApplicantIcon { get => "user.svg"; }
    }
}
