/*
 * Shows the view model's Hils1 list in a sectioned recycler view. One SectionCallback is shared by
 * the key-section decorator and the Hils1Adapter, so the headers the decorator draws and the items
 * the adapter lays out come from the same section state.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Calendar.Activities;
using Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.Base;
using Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.Calendar.Activities.Deferred;
using Gardaria.Employee.Droid.Fragments.Base;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.Activities.Flight;
using WelsaLin.CrossCutting.Helpers;

namespace Gardaria.Employee.Droid.Fragments.Calendar.Activities.Flight
{
    [Register("gardaria.employee.droid.fragments.calendar.activities.flight.DeferredHil1Fragment")]
    public class DeferredHil1Fragment : BaseFragment
    {
        public override View CreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view;
            view = inflater.Inflate(Resource.Layout.fragment_calendar_activity_deferred_hil, null);

            // The same callback instance has to reach both the decorator and the adapter. The
            // adapter is also given the decorator itself, which is added to the recycler below.
            var sectionCallback = new SectionCallback<string>();
            var keySectionItemDecorator = new DeferredHil1KeySectionItemDecorator(sectionCallback);

            var recyclerViewAdapter = new Hils1Adapter(sectionCallback, keySectionItemDecorator);

            var mvxRecyclerView = view?.FindViewById<MvxRecyclerView>(Resource.Id.mvxRecyclerView);
            mvxRecyclerView?.AddItemDecoration(keySectionItemDecorator);
            mvxRecyclerView.Adapter = recyclerViewAdapter;
            mvxRecyclerView.NestedScrollingEnabled = false;
            var bindingSet = this.CreateBindingSet<DeferredHil1Fragment, DeferredHilsViewModel>();
            // Binds OriginalSource instead of the ItemsSource used by the Hil2 list, so Hils1
            // reaches this adapter through that property.
            bindingSet.Bind(recyclerViewAdapter).For(v => v.OriginalSource).To(vm => vm.Hils1);
            bindingSet.Apply();

            return view;
        }
    }
}
