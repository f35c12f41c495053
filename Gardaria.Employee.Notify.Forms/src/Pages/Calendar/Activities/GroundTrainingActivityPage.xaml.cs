/*
 * Like FlightActivityPage, a compiled XAML page that adds nothing beyond BaseNotifyPage.
 */
using Gardaria.Employee.Notify.Forms.Pages.Base;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Calendar.Activities
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GroundTrainingActivityPage : BaseNotifyPage
    {
        public GroundTrainingActivityPage()
        {
            // Sets up the controls named in the XAML before they are used.
            InitializeComponent();
        }
    }
}
