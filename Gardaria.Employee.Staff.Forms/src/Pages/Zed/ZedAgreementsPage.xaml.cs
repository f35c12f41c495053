/*
 * Each non-null value the web view reports is stored with "internal" appended on the page's web
 * view navigation stack, and the back button hands navigation to the view model.
 */
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Xamarin.Forms;
using System.Threading.Tasks;
using Gardaria.Employee.Staff.MVVM.ViewModels.Zed;

namespace Gardaria.Employee.Staff.Forms.Pages.Zed
{
    public partial class ZedAgreementsPage : BaseStaffPage
    {
        public ZedAgreementsPage()
        {
            InitializeNavigationPageProperties();
            InitializeComponent();

            WebView.RegisterAction((data) =>
            {
                if (data != null)
                {
                    string newURL = data + "internal";
                    // A URL already on the stack is not pushed again; if the stack is null, this
                    // test is true but the push below does nothing.
                    if (!WebView.WebViewNavigationStack?.Contains(newURL) ?? true)
                    {
                        WebView.WebViewNavigationStack?.Push(newURL);
                    }
                }
            });
        }

        protected override bool OnBackButtonPressed()
        {
            var vm = this.BindingContext.DataContext as ZedAgreementsViewModel;
            if (vm != null)
            {
                // This task is not awaited, so the back press counts as handled at once while the
                // view model goes back in the background.
                Task.Run(async () =>
                {
                    await vm.BackWebViewNavigationStack();
                });

                return true;
            }

            return false;
        }
    }
}
