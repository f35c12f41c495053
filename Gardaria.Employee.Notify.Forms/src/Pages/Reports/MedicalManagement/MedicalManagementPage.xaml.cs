/*
 * Code-behind for a BaseNotifyPage subclass whose constructor only builds the controls its XAML
 * declares.
 */
using Gardaria.Employee.Notify.Forms.Pages.Base;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports.MedicalManagement
{
    public partial class MedicalManagementPage : BaseNotifyPage
    {
        public MedicalManagementPage()
        {
            InitializeComponent();
        }
    }
}
