/*
 * Builds the staff page that confirms a uniformity order. The constructor applies navigation
 * settings and a shadow, then loads the compiled XAML, and six read-only properties each return a
 * fixed SVG file name.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Gardaria.Employee.Staff.Forms.Pages.Base;
using MvvmCross.Forms.Views;
using MvvmCross.ViewModels;
using Gardaria.Employee.Staff.MVVM.ViewModels.Uniformity;
using Gardaria.Employee.Forms.Pages.Base;
using Gardaria.Employee.Forms.Utils;

namespace Gardaria.Employee.Staff.Forms.Pages.Uniformity
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UniformityOrderComfirmationPage : BaseStaffPage
    {
        public UniformityOrderComfirmationPage()
        {            
            // The navigation settings and the shadow flag are set on this page before
            // InitializeComponent builds its content.
            InitializeNavigationPageProperties();
            MvxBaseNavigationPage.SetHasShadow(this, true);
            InitializeComponent();            
        }

        /// <summary>
        /// This returns a constant and has no setter or change notification, so its value never
        /// changes.
        /// </summary>
        public string DNIIcon
        {
            get { return "icon_1.svg"; }
        }

        public string PhoneIcon
        {
            get { return "telefono_1.svg"; }
        }

        public string Comments
        {
            get { return "comentario_normal.svg"; }
        }

        public string BaseIcon
        {
            get { return "base.svg"; }
        }

        public string GreenCheckImage
        {
            get { return "ok-gasto.svg"; }
        }

        /// <summary>
        /// Like the other icon properties, this returns only a file name string, not a loaded
        /// image.
        /// </summary>
        public string AddressIcon
        {
            get { return "location.svg"; }
        }
    }
}
