/*
 * Defines a page whose XAML markup is compiled at build time and loaded when the page is
 * constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Gardaria.Employee.Forms.Controls.Common.PressableControls.Frame;
using Gardaria.Employee.Notify.Forms.Controls.Reporting.Sim;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SimReportPage : Base.BaseNotifyPage
    {
        public SimReportPage()
        {
            // Builds the controls declared in the XAML; without this call the page would show none
            // of them.
            InitializeComponent();
        }
    }
}
