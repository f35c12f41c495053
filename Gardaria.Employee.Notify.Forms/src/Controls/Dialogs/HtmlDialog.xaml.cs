/*
 * Shows a caller-supplied HTML string in a web view inside a message alert dialog.
 */
using Gardaria.Employee.Forms.Controls.Modals.Dialogs.Alerts;

namespace Gardaria.Employee.Notify.Forms.Controls.Dialogs
{
    public partial class HtmlDialog : MessageAlert
    {
        public HtmlDialog(string html)
        {
            InitializeComponent();
            // The string is rendered as inline markup, not loaded from an address.
            Content.Source = new Xamarin.Forms.HtmlWebViewSource { Html = html };
        }
    }
}
