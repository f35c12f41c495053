using Gardaria.Employee.Notify.Forms.Extensions;
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Gardaria.Employee.Notify.Entities.Reports.CabinCrewImprovementCheck;
using Gardaria.Employee.Notify.MVVM.ViewModels.Reports.CabinCrewImprovementCheck;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports.CabinCrewImprovementCheck
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CabinCrewImprovementCheckFlightDetailPage:BaseNotifyPage
    {


        public CabinCrewImprovementCheckFlightDetailPage()
        {
            // Builds the XAML tree, including the NativePage that references this page and the
            // PageTitle title binding.
            InitializeComponent();
        }

    }
}
