/*
 * Shows the available routes from HopViewModel in a recycler list, and swaps to an empty-state
 * layout when the view model reports no routes.
 */
using AndroidX.ConstraintLayout.Widget;

using Android.OS;
using Android.Views;
using Android.Widget;

using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding;

using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Hop;
using Gardaria.Employee.Droid.Fragments.Base;
using Gardaria.Employee.Forms;
using Gardaria.Employee.Notify.MVVM.ViewModels.HopOn;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Droid.Fragments.Hop
{
    public class HopListViewFragment : BaseFragment
    {
        private MvxRecyclerView _hopList;
        private ConstraintLayout _emptyLayout;
        private TextView _emptyText;

        public override View CreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.HopFragmentLayout, null);
            _hopList = view.FindViewById<MvxRecyclerView>(Resource.Id.hopList);
            _emptyLayout = view.FindViewById<ConstraintLayout>(Resource.Id.emptyLayout);
            _emptyText = view.FindViewById<TextView>(Resource.Id.EmptyLayoutText);

            _emptyText.Text = AppResources.HopOn_No_Available;
            // The adapter gets its items and its per-item request command through the bindings
            // below, not through MvxRecyclerView's own ItemsSource.
            HopAdapter hopAdapter = new HopAdapter();
            _hopList.Adapter = hopAdapter;


            var set = this.CreateBindingSet<HopListViewFragment, HopViewModel>();
            set.Bind(hopAdapter)
                .For(v => v.CustomItemSource)
                .To(vm => vm.HopRoutesList);
            
            set.Bind(hopAdapter)
                .For(v => v.RequestRouteCommand)
                .To(vm => vm.RequestRouteCommand);

            // The list and the empty layout are bound to the same flag in opposite senses, so
            // exactly one of them is visible for any value of IsHopRoutesEmpty.
            set.Bind(_hopList)
                .For(v => v.BindHidden())
                .To(vm => vm.IsHopRoutesEmpty);
            
            set.Bind(_emptyLayout)
                .For(v => v.BindVisible())
                .To(vm => vm.IsHopRoutesEmpty);

            set.Apply();

            return view;
        }
    }
}
