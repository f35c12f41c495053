/*
 * Code-behind for a Xamarin.Forms page that extends BaseNotifyPage and loads its XAML layout on
 * construction.
 */
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports.Moc
{
    public partial class MocReportPage : BaseNotifyPage
    {
        public MocReportPage()
        {
            // Must run before any XAML-named element is used, or those fields remain null.
            InitializeComponent();
        }
    }
}
