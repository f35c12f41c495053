/*
 * Code-behind page that builds only its XAML-declared content when constructed.
 */
namespace Gardaria.Employee.Notify.Forms.Pages.Reports.AdditionalCrew
{
    public partial class AdditionalCrewPage
    {
        public AdditionalCrewPage()
        {
            InitializeComponent();
        }
    }
}
