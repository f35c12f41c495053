/*
 * Shows the view model's Hils2 list in the same deferred-HIL layout as the first list. It uses a
 * plain Hils2Adapter bound straight to ItemsSource, with no section decorator or shared callback.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Calendar.Activities;
using Gardaria.Employee.Droid.Fragments.Base;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.Activities.Flight;

namespace Gardaria.Employee.Droid.Fragments.Calendar.Activities.Flight
{
    [Register("gardaria.employee.droid.fragments.calendar.activities.flight.DeferredHil2Fragment")]
    public class DeferredHil2Fragment : BaseFragment
    {
        public override View CreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view;
            view = inflater.Inflate(Resource.Layout.fragment_calendar_activity_deferred_hil, null);

            var recyclerViewAdapter = new Hils2Adapter();

            MvxRecyclerView mvxRecyclerView = view?.FindViewById<MvxRecyclerView>(Resource.Id.mvxRecyclerView);
            mvxRecyclerView.Adapter = recyclerViewAdapter;

            var bindingSet = this.CreateBindingSet<DeferredHil2Fragment, DeferredHilsViewModel>();
            // Unlike the Hil1 list, nested scrolling is left at its default here, and the items
            // arrive as a plain ItemsSource.
            bindingSet.Bind(recyclerViewAdapter).For(v => v.ItemsSource).To(vm => vm.Hils2);
            bindingSet.Apply();

            return view;
        }
    }
}
