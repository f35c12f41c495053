/*
 * Builds a compiled XAML staff page whose constructor calls the base navigation setup, then loads
 * its XAML layout; it has no other logic.
 */
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Gardaria.Employee.Staff.MVVM;
using Gardaria.Employee.Staff.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Pages.Travels.RequestStandby
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TravelsSolidaryCollaborationPage : BaseStaffPage
    {
        public TravelsSolidaryCollaborationPage()
        {
            // This runs before InitializeComponent, so it happens before the XAML content is
            // created.
            InitializeNavigationPageProperties();
            InitializeComponent();
        }
    }
}
