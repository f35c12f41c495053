/*
 * Hosts the app's root tabs and, on each tab switch, lets the newly selected tab run its own
 * selection callback.
 */
using MvvmCross.Forms.Presenters.Attributes;
using MvvmCross.Forms.Views;
using Gardaria.Employee.Forms.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages
{
    [MvxTabbedPagePresentation(
      TabbedPosition.Root,
      NoHistory = true,
      WrapInNavigationPage = false)]
    public partial class TabsPage : MvxTabbedPage
    {
        public TabsPage()
        {
            InitializeComponent();
        }

        protected override void OnCurrentPageChanged()
        {
            base.OnCurrentPageChanged();
            // Queued, not run inline, so CurrentPage is read only once the base change handling
            // has finished.
            Device.BeginInvokeOnMainThread(() =>
            {
                // Other page types, or a null action, are skipped.
                if (CurrentPage is MvxTabNavigationPage tabPage)
                {
                    tabPage.TabSelectedAction?.Invoke();
                }
            });
        }
    }
}
