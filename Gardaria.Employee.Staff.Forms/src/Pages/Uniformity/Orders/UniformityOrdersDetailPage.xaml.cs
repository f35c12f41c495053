/*
 * Code-behind for a staff detail page that sets up its navigation bar with a shadow, loads its
 * XAML and exposes fixed SVG file names for icons.
 */
using Gardaria.Employee.Forms.Pages.Base;
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Pages.Uniformity.Orders
{
    public partial class UniformityOrdersDetailPage : BaseStaffPage
    {
        public UniformityOrdersDetailPage()
        {
            InitializeNavigationPageProperties();
            // The shadow is set on this page through a static setter on the navigation page type.
            MvxBaseNavigationPage.SetHasShadow(this, true);

            InitializeComponent();
        }

        /// <summary>
        /// Each icon property returns a constant SVG file name that never changes at runtime.
        /// </summary>
        public string DNIIcon => "icon_1.svg";

        public string PhoneIcon => "telefono_1.svg";

        public string Comments => "comentario_normal.svg";

        public string BaseIcon => "base.svg";

        public string AddressIcon => "location.svg";
    }
}
