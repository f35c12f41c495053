/*
 * Code-behind for a XAML-compiled Xamarin.Forms page, which MvvmCross shows as a modal without
 * wrapping it in a navigation page.
 */
using MvvmCross.Forms.Presenters.Attributes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports.CabinCrewImprovementCheck
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [MvxModalPresentation(WrapInNavigationPage = false)]
    public partial class CabinCrewImprovementCheckCrewDetailPage
    {
        public CabinCrewImprovementCheckCrewDetailPage()
        {
            // Builds the controls declared in the XAML markup.
            InitializeComponent();
        }
    }
}
