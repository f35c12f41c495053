/*
 * Code-behind that joins a XAML layout to the MessageAlert base class and adds no behaviour of its
 * own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace Gardaria.Employee.Notify.Forms.Controls.Dialogs
{
    public partial class SphDialog : Gardaria.Employee.Forms.Controls.Modals.Dialogs.Alerts.MessageAlert
    {
        public SphDialog()
        {
            // Creates the controls declared in the matching XAML; without this call they are never
            // built.
            InitializeComponent();
        }
    }
}
