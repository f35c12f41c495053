/*
 * Code-behind of a compiled XAML page that adds no logic beyond BaseNotifyPage.
 */
using Gardaria.Employee.Notify.Forms.Pages.Base;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Calendar.Activities
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FlightActivityPage : BaseNotifyPage
    {
        public FlightActivityPage()
        {
            // Builds the controls declared in the page's XAML markup.
            InitializeComponent();
        }
    }
}
