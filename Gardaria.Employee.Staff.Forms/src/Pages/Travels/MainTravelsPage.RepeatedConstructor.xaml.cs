/*
 * Builds the travels page and, before its binding context is set, ensures a travels view model is
 * present, then turns that view model's error code into a localized message and raises its error
 * handling when one is found.
 */
using Behaviors;
using FFImageLoading.Transformations;
using MvvmCross;
using Gardaria.Employee.Resources;
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;
using Gardaria.Employee.Staff.MVVM.ViewModels.Travels;
using Gardaria.Employee.Staff.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Pages.Travels {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainTravelsPage : BaseStaffPage{
        public MainTravelsPage() {
            InitializeComponent();
        }

        protected override void PreSetBindingContext(object obj = null) {
            // Only resolves from the container when no context exists yet, so a view model
            // assigned earlier is kept.
            if(BindingContext == null)
                BindingContext = Mvx.IoCProvider.Resolve<MainTravelsViewModel>();

            var vm = this.BindingContext as BaseViewModel;
            if(vm != null) {
                vm.ErrorMessageString = Gardaria.Employee.Staff.Resources.AppResources.ResourceManager.GetString(vm.ErrorCode, Gardaria.Employee.Staff.Resources.AppResources.Culture);
                // GetString returns null for a code with no matching resource, so OnError runs
                // only for known error codes.
                if(vm.ErrorMessageString != null) {
                    vm.OnError();
                }
            }
        }
    }
}
