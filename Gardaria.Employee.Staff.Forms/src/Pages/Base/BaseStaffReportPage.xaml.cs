/*
 * Staff report page that shares its view model with three named child elements and lets a report
 * view model handle the hardware back button.
 */
namespace Gardaria.Employee.Staff.Forms.Pages.Base
{
    using MvvmCross.Forms.Views;
    using Gardaria.Employee.MVVM.ViewModels;
    using Gardaria.Employee.Staff.MVVM.ViewModels.Base;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;


    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BaseStaffReportPage: BaseStaffPage
    {
        public BaseStaffReportPage()
        {
            InitializeComponent();
        }


        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Container, ButtonSendReport and Accordion get the page's context again on every
            // change, so they stay bound to the same view model.
            Container.BindingContext = BindingContext;
            ButtonSendReport.BindingContext = BindingContext;
            Accordion.BindingContext = BindingContext;
            
        }

        protected override bool OnBackButtonPressed()
        {
            if (BindingContext is BaseGenericReportViewModel viewModel)
            {
                viewModel.OnBackButtonPressed();
                // Returning true marks the press handled, so Xamarin.Forms does not pop the page
                // itself.
                return true;
            }
            // Any other binding context falls back to default back navigation.
            return false;

        }

      
    }
}
