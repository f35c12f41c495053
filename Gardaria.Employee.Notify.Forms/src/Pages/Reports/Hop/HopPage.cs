/*
 * Code-behind for a page that derives from BaseNotifyPage, has its XAML compiled at build time,
 * and only loads that markup.
 */
using Gardaria.Employee.Notify.Forms.Pages.Base;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports.Hop
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HopPage : BaseNotifyPage
    {
        public HopPage()
        {
            InitializeComponent();
        }
    }
}
