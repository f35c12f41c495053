/*
 * Code-behind for a page that derives from BaseNotifyPage and whose constructor only builds the
 * controls declared in its XAML.
 */
using Gardaria.Employee.Notify.Forms.Pages.Base;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports.MedicalManagement
{
    public partial class MedicalLeavePage : BaseNotifyPage
    {
        public MedicalLeavePage()
        {
            this.InitializeComponent();
        }
    }
}
