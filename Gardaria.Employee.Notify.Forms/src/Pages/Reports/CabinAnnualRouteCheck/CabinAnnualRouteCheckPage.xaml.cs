/*
 * Code-behind for a second XAML page whose markup is likewise compiled into the build.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports.CabinAnnualRouteCheck
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CabinAnnualRouteCheckPage
    {
        public CabinAnnualRouteCheckPage()
        {
            // Creates the page's controls from its markup, so this call must come before any named
            // element is used.
            InitializeComponent();
        }
    }
}
