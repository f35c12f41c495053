/*
 * Shows the list of flights of a flight activity. It inflates its layout, attaches a new
 * FlightsAdapter to the recycler view, and binds the adapter's items, technical-crew flag and four
 * commands to members of FlightActivityViewModel. Row actions therefore run view-model commands
 * that navigate to crews and open the service type, sph and special registration pop-ups.
 */
using Android.OS;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Calendar.Activities.Flight;
using Gardaria.Employee.Droid.Fragments.Base;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.Activities;

namespace Gardaria.Employee.Droid.Fragments.Calendar.Activities.Flight
{
  public class FlightActivityFlightsFragment : BaseFragment
  {
    public override View CreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
      View view = inflater.Inflate(Resource.Layout.fragment_activity_flight_flights, null);

      FlightsAdapter adapter = new FlightsAdapter();
      MvxRecyclerView recyclerView = view.FindViewById<MvxRecyclerView>(Resource.Id.recyclerview_fragment_activity_flight_flights);

      recyclerView.Adapter = adapter;

      MvxFluentBindingDescriptionSet<FlightActivityFlightsFragment, FlightActivityViewModel> set = this.CreateBindingSet<FlightActivityFlightsFragment, FlightActivityViewModel>();

      set.Bind(adapter).For(v => v.ItemsSource).To(vm => vm.Flights);
      // The flag comes from the nested path User.CrewData.IsTechnical.
      set.Bind(adapter).For(v => v.IsTechnical).To(vm => vm.User.CrewData.IsTechnical);
      set.Bind(adapter).For(v => v.NavigateToCrewsCommand).To(vm => vm.NavigateToCrewsCommand);
      // Adapter and view-model command names differ (OpenServiceTypePopUpCommand →
      // ShowTypeTimeDialogCommand, OpenSphPopUpCommand → ShowsPhDialogCommand), so a rename must
      // update both sides of each pair.
      set.Bind(adapter).For(v => v.OpenServiceTypePopUpCommand).To(vm => vm.ShowTypeTimeDialogCommand);
      set.Bind(adapter).For(v => v.OpenSphPopUpCommand).To(vm => vm.ShowsPhDialogCommand);
      set.Bind(adapter).For(v => v.OpenSpecialRegistrationPopUpCommand).To(vm => vm.ShowsSpecialRegistrationDialogCommand);

      set.Apply();

      return view;
    }
  }
}
