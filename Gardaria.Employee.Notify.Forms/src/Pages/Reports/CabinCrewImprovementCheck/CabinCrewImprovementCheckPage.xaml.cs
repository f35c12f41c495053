/*
 * Code-behind for a report page whose only work is building its layout from XAML compiled at build
 * time; no presentation attribute is set.
 */
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports.CabinCrewImprovementCheck
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CabinCrewImprovementCheckPage:BaseNotifyPage
    {


        public CabinCrewImprovementCheckPage()
        {
            InitializeComponent();
        }
    }
}
