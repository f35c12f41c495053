/*
 * Defines a XAML-compiled staff page that MvvmCross presents modally, without wrapping it in a
 * navigation page.
 */
using MvvmCross.Forms.Presenters.Attributes;
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Pages.Uniformity.Products
{
    [MvxModalPresentation(WrapInNavigationPage = false)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UniformitySizeGuidePage : BaseStaffPage
    {
        public UniformitySizeGuidePage()
        {
            // Runs the inherited navigation-page setup before InitializeComponent builds the
            // XAML-defined content.
            InitializeNavigationPageProperties();
            InitializeComponent();
        }
    }
}
