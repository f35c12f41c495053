/*
 * Code-behind for a ContentView whose layout comes from compiled XAML; it adds no logic beyond
 * building it.
 */
using Gardaria.Employee.Forms.Controls.Layouts;
using Gardaria.Employee.Notify.Forms.Styles;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CompetenceTemplate : ContentView
    {
        public CompetenceTemplate()
        {
            // Builds the XAML-declared children; none exist before this call.
            InitializeComponent();

        }
    }
}
