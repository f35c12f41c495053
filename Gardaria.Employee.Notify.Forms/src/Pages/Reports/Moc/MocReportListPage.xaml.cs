using Gardaria.Employee.Notify.Forms.Pages.Base;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports.Moc {

    /// <summary>
    /// Class Maps the XML code of XAML to C# code
    /// </summary>  
    public partial class MocReportListPage : BaseNotifyPage {

        public MocReportListPage() {
            // Builds the XAML controls and bindings; without it the page stays blank.
            InitializeComponent();
        }
    }
}
