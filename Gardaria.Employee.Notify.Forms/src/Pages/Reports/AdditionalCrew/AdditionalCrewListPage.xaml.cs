/*
 * Code-behind for a page whose whole layout comes from build-compiled XAML.
 */
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports.AdditionalCrew
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdditionalCrewListPage
    {
        public AdditionalCrewListPage()
        {
            // Builds the controls declared in the XAML.
            InitializeComponent();
        }
    }
}
