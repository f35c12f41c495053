/*
 * Code-behind for a report page on the shared notify base page; its only work is loading the
 * layout from its build-time compiled XAML.
 */
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports.CabinCrewImprovementCheck
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CabinCrewImprovementCheckFlightDetailPage:BaseNotifyPage
    {


        public CabinCrewImprovementCheckFlightDetailPage()
        {
            InitializeComponent();
        }

    }
}
