/*
 * Page whose behavior comes from BaseNotifyPage plus its XAML-defined layout.
 */
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports
{
    public partial class LineCheckReportPage : BaseNotifyPage
    {
        public LineCheckReportPage()
        {
            // Builds the controls declared in the paired XAML markup.
            InitializeComponent();
        }
    }
}
