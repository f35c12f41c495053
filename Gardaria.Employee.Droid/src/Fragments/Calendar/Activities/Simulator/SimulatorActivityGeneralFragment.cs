/*
 * Builds the general tab of a simulator activity. It inflates the simulator template and writes
 * fixed labels from localized resources for service type, location, device, address and the info
 * button. It then binds the value text views, the inherited PlanningAdapter and the info button to
 * SimulatorActivityViewModel. Labels are written once at creation, while the bound views follow
 * the view model afterwards.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Calendar.Activities;
using Gardaria.Employee.Droid.Fragments.Calendar.Activities.Base;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.Activities;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Droid.Fragments.Calendar.Activities.Simulator
{
    public class SimulatorActivityGeneralFragment : ActivityDetailBaseFragment<SimulatorActivityViewModel>
    {
        protected override View CreateDetailView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = CreateView(inflater, container, savedInstanceState, Resource.Layout.template_simulator_activity_fragment);

            ServiceTypeLiteralTextView.Text = AppResources.Calendar_Activity_Common_Page_ServiceTypeLabel;

            // Each FindViewById result here is used without a null check, so the template must
            // define every id that is looked up.
            var locationTitleTextTextView = view.FindViewById<TextView>(Resource.Id.LocationTitleTextView);
            locationTitleTextTextView.Text = AppResources.Calendar_Activity_Simulator_Page_LocationLabel;

            var deviceTextView = view.FindViewById<TextView>(Resource.Id.DeviceTitleTextView);
            deviceTextView.Text = AppResources.Calendar_Activity_Simulator_Page_DeviceLabel;

            var infoButton = view.FindViewById<Controls.Buttons.MaterialButton>(Resource.Id.InfoSimulatorButton);
            infoButton.Text = AppResources.Calendar_Activity_Simulator_Page_InfoButton;

            var locationText = view.FindViewById<TextView>(Resource.Id.AdressTitleTextView);
            locationText.Text = AppResources.Calendar_Activity_Simulator_Page_AdressLabel;

            // These five views get their text only from the bindings below, while the label views
            // above hold fixed resource text.
            var actualLocationTextView = view.FindViewById<TextView>(Resource.Id.ActualLocationTextView);
            var actualDeviceTextView = view.FindViewById<TextView>(Resource.Id.ActualDeviceTextView);
            var actualAddresss1TextView = view.FindViewById<TextView>(Resource.Id.ActualAddress1TextView);
            var actualAddresss2TextView = view.FindViewById<TextView>(Resource.Id.ActualAddress2TextView);
            var actualAddresss3TextView = view.FindViewById<TextView>(Resource.Id.ActualAddress3TextView);

            var set = this.CreateBindingSet<SimulatorActivityGeneralFragment, SimulatorActivityViewModel>();

            set.Bind(ServiceTypeValueTextView).For(v => v.Text).To(vm => vm.Activity.Title);
            // PlanningAdapter, inherited from ActivityDetailBaseFragment, receives the
            // Planifications list and the Activity object through two separate bindings.
            set.Bind(PlanningAdapter).For(v => v.OriginalSource).To(vm => vm.Planifications);
            set.Bind(PlanningAdapter).For(v => v.Activity).To(vm => vm.Activity);
            // The five facility bindings walk the path vm.Activity.Facility, and MvvmCross
            // resolves it one step at a time, so a null Activity or Facility gives no value rather
            // than an exception.
            set.Bind(actualLocationTextView).For(v => v.Text).To(vm => vm.Activity.Facility.Location);
            set.Bind(actualDeviceTextView).For(v => v.Text).To(vm => vm.Activity.Facility.Device);
            set.Bind(actualAddresss1TextView).For(v => v.Text).To(vm => vm.Activity.Facility.Address1);
            set.Bind(actualAddresss2TextView).For(v => v.Text).To(vm => vm.Activity.Facility.Address2);
            set.Bind(actualAddresss3TextView).For(v => v.Text).To(vm => vm.Activity.Facility.Address3);
            // OpenInfoCommand is attached to the info button's default binding target.
            set.Bind(infoButton).To(vm => vm.OpenInfoCommand);
            set.Apply();

            return view;
        }
    }
}
