/*
 * Code-behind for a report page built on the shared notify base page; its constructor just loads
 * the XAML-defined layout.
 */
using FFImageLoading.Work;
using Gardaria.Employee.MVVM.Helpers;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports
{
    public partial class NewLineCheckReportPage : Gardaria.Employee.Notify.Forms.Pages.Base.BaseNotifyPage
    {
        public NewLineCheckReportPage()
        {
            // Builds the controls declared in XAML; named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
