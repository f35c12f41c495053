/*
 * Code-behind for a page that only builds its layout from XAML when constructed.
 */
using Gardaria.Employee.Forms.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Pages
{
    public partial class NotificationsPage : MvxBasePage
    {
        public NotificationsPage()
        {   
                // Without this call, none of the page's markup is loaded.
                InitializeComponent();
                
        }
    }
}
