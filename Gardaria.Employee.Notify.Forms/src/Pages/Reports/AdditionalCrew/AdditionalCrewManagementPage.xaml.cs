/*
 * Adds no logic; build-compiled XAML defines this page entirely.
 */
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports.AdditionalCrew
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdditionalCrewManagementPage
    {
        public AdditionalCrewManagementPage()
        {
            // Controls named in the XAML stay null until this runs.
            InitializeComponent();
        }
    }
}
