using Gardaria.Employee.Notify.Forms.Pages.Base;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports.Moc
{
    public partial class MocReportDetailPage : BaseNotifyPage
    {
        /// <summary>
        /// Layout, bindings and commands are all declared in the XAML.
        /// </summary>
        public MocReportDetailPage()
        {
            // XAML elements stay unbuilt until this runs.
            InitializeComponent();
        }
    }
}
