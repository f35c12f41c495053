/*
 * Code-behind for a compiled XAML page that, whenever its binding context changes, copies that
 * context's DataContext onto each View item in the Carousel's items source.
 */
using Gardaria.Employee.Notify.Forms.Pages.Base;
using MvvmCross.Forms.Views;
using Gardaria.Employee.Notify.Forms.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Scheduler.FlightActivity.Deferreds
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeferredsPage : BaseNotifyPage
    {
        public DeferredsPage()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Items in the items source that are not Views are skipped and keep their own binding
        /// context.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Each list view in the carousel gets the page's DataContext directly.
            foreach (var view in Carousel.ItemsSource)
                if (view is View formsView) formsView.BindingContext = BindingContext.DataContext;
        }
    }
}
