/*
 * Code-behind for a Xamarin.Forms content view whose XAML is compiled at build time.
 */
using Gardaria.Employee.Staff.Forms.Converters;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Controls.Calendar
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CalendarView : Xamarin.Forms.ContentView
    {
        public CalendarView()
        {
            // Builds the content declared in the view's XAML.
            this.InitializeComponent();
        }
    }
}
