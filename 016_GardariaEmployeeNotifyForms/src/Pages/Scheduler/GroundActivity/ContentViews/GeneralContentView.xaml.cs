using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Pages.Scheduler.GroundActivity.ContentViews
{
    public partial class GeneralContentView : ContentView
    {
        public GeneralContentView()
        {
            // Builds the layout from the paired XAML; without it the view stays empty.
            InitializeComponent();
        }
    }
}
