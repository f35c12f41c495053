/*
 * Code-behind for a staff page deriving from BaseStaffPage that loads its compiled XAML and
 * exposes fixed SVG file names as read-only properties.
 */
using MvvmCross.Forms.Views;
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Pages.Holidays
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HolidaysConfirmationPage : BaseStaffPage
    {
        public HolidaysConfirmationPage()
        {
            // Builds the XAML-declared elements, so it must run before they are used.
            InitializeComponent();
        }

        /// <summary>
        /// Each property returns a constant SVG file name; the name describes a page element, not
        /// the value.
        /// </summary>
        public string RequestDays => "beach_access_black_18_dp.svg";

        public string CalendarImage => "calendar-carrousel.svg";

        public string CreatedDate => "icon_ticket.svg";

        public string ManagerComments => "comentario_manager.svg";

        public string Comments => "comentario_normal.svg";

        public string BackButton => "menu-back.svg";

        public string GreenCheckImage => "ok-gasto.svg";
    }
}
