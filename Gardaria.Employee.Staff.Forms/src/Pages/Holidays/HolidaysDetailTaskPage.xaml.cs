/*
 * Page code-behind that sets up navigation properties, then loads its XAML markup, and exposes
 * fixed SVG image file names as read-only properties.
 */
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Pages.Holidays
{
    public partial class HolidaysDetailTaskPage : BaseStaffPage
    {
        public HolidaysDetailTaskPage()
        {
            // Navigation properties are set before InitializeComponent builds the markup-defined
            // content.
            InitializeNavigationPageProperties();
            InitializeComponent();

        }
        /// <summary>
        /// Each of these properties returns the same constant file name on every read, and no code
        /// here changes them.
        /// </summary>
        public string ApplicantIcon => "user.svg";
        public string Department => "icono_departamento.svg";
        public string Area => "icon_area.svg";
        public string Email => "icon_email.svg";
        public string AvailableDays => "dias_disponibles.svg";
        public string RequestDays => "beach_access_black_18_dp.svg";
        public string CalendarImage => "calendar-carrousel.svg";
        public string CreatedDate => "icon_ticket.svg";
        public string ManagerComments => "comentario_manager.svg";
        public string Comments => "comentario_normal.svg";
        public string BackButton => "menu-back.svg";
    }
}
