/*
 * Hooks the page's two base-page actions to the bound crew view model, sending the first to its
 * call command and the second to its email command.
 */
using Gardaria.Employee.Notify.Entities.Flights;
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Gardaria.Employee.Notify.Forms.UI.List;
using Gardaria.Employee.Notify.Notify.Forms.UI.Layout;
using Gardaria.Employee.Notify.ViewModels.Flights;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Flights
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FlightListCrewPage : BaseNotifyPage
    {
        public FlightListCrewPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs through the view model's ExecuteCommand instead of invoking the command directly.
        /// </summary>
        public override void OnActionCC1()
        {
            ViewModel.ExecuteCommand(ViewModel.CallSelectedContactCommand);
        }

        public override void OnActionCC2()
        {
            ViewModel.ExecuteCommand(ViewModel.EmailSelectedContactCommand);
        }

        /// <summary>
        /// Hides the base ViewModel with a cast of BindingContext, which throws if the context is
        /// another type.
        /// </summary>
        public new FlightListCrewViewModel ViewModel => (FlightListCrewViewModel)BindingContext;
    }
}
