/*
 * Booking filter page that exposes two fixed SVG file names and runs base navigation setup before
 * building its XAML.
 */
using Gardaria.Employee.Staff.Forms.Pages.Base;

namespace Gardaria.Employee.Staff.Forms.Pages.Travels.Booking
{
    public partial class BookingFilterPage : BaseStaffPage
    {
        public string BackButton => "menu-back.svg";

        public string ResetFilterIcon => "alert-see-more-plus.svg";

        public BookingFilterPage()
        {
            // Called before InitializeComponent, so base navigation setup happens before the XAML
            // content is built.
            InitializeNavigationPageProperties();

            InitializeComponent();
        }
    }
}
