/*
 * Code-behind for a filter page that sets navigation properties, builds its XAML view, and exposes
 * two SVG file names for icons.
 */
using FFImageLoading.Svg.Forms;
using Gardaria.Employee.Staff.Forms.Controls;
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Pages.Uniformity.Orders
{
    public partial class UniformityOrdersFilterPage : BaseStaffPage
    {
        public UniformityOrdersFilterPage()
        {
            // Runs before InitializeComponent, so navigation properties are set before the XAML
            // view loads.
            InitializeNavigationPageProperties();
            InitializeComponent();
        }

        public string BackButton => "menu-back.svg";

        public string ResetFilterIcon => "alert-see-more-plus.svg";
    }
}
