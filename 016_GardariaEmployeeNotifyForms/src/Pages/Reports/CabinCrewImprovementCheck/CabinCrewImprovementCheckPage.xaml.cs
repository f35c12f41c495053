using Gardaria.Employee.Notify.Forms.Extensions;
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Gardaria.Employee.Notify.Entities.Reports.CabinCrewImprovementCheck;
using Gardaria.Employee.Notify.MVVM.ViewModels.Reports.CabinCrewImprovementCheck;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports.CabinCrewImprovementCheck
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CabinCrewImprovementCheckPage:BaseNotifyPage
    {


        public CabinCrewImprovementCheckPage()
        {
            // Must run first: it creates the hosting NativePage and sets the title from the
            // translation key.
            InitializeComponent();
        }
    }
}
