/*
 * Code-behind for a BaseNotifyPage whose layout is defined in XAML that is compiled at build time.
 */
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XamlBase = Gardaria.Employee.Notify.Forms.Pages.Base;
using StyleBase = Gardaria.Employee.Notify.Forms.Styles;

namespace Gardaria.Employee.Notify.Forms.Pages.MoreOptions
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AppVersionPage : BaseNotifyPage
    {
        public AppVersionPage()
        {
            // Creates the controls from the XAML; elements named in the markup are null until this
            // runs.
            InitializeComponent();
        }
    }
}
