/*
 * Shows the user's route requests from HopViewModel as a list grouped under string section
 * headers, with an empty-state layout when there are none.
 */
using Android.OS;
using Android.Views;
using Android.Widget;

using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;

using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding;

using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Hop;
using Gardaria.Employee.Droid.CustomRecyclerViews.Decorators;
using Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.Base;
using Gardaria.Employee.Droid.Fragments.Base;
using Gardaria.Employee.Forms;
using Gardaria.Employee.Notify.MVVM.ViewModels.HopOn;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Droid.Fragments.Hop
{
    public class MyHopResquestsFragment : BaseFragment
    {
        private MvxRecyclerView _hopList;
        private ConstraintLayout _emptyLayout;
        private TextView _emptyText;

        public override View CreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.MyHopRequestsFragmentLayout, null);
            _hopList = view.FindViewById<MvxRecyclerView>(Resource.Id.myHopRequestsList);
            _emptyLayout = view.FindViewById<ConstraintLayout>(Resource.Id.emptyLayout);
            _emptyText = view.FindViewById<TextView>(Resource.Id.EmptyLayoutText);

            _emptyText.Text = AppResources.HopOn_No_Available;
            // One SectionCallback instance is shared by the decorator and the adapter, so the
            // headers the decorator draws match the sections the adapter works out. The adapter
            // also keeps the decoration it is given.
            SectionCallback<string> sectionCallback = new SectionCallback<string>();
            // Each section header is inflated from HopRequestsSectionHeader, and its title is
            // written into headerTextView.
            StringRecyclerSectionItemDecorator itemDecoration = new StringRecyclerSectionItemDecorator(sectionCallback, Resource.Layout.HopRequestsSectionHeader, Resource.Id.headerTextView);
            HopRequestAdapter hopRequestAdapter = new HopRequestAdapter(sectionCallback, itemDecoration);
            _hopList.Adapter = hopRequestAdapter;

            _hopList.AddItemDecoration(itemDecoration);
            // A LinearLayoutManager gives a single vertical column, which the header decoration
            // draws above.
            _hopList.SetLayoutManager(new LinearLayoutManager(Context));


            var set = this.CreateBindingSet<MyHopResquestsFragment, HopViewModel>();
            // The view model's list is bound to OriginalSource, so the adapter receives the raw
            // request list instead of a prepared item source.
            set.Bind(hopRequestAdapter)
                .For(v => v.OriginalSource)
                .To(vm => vm.HopRequestsList);

            // As on the routes page, the list and the empty layout are bound in opposite senses to
            // IsHopRequestsEmpty.
            set.Bind(_hopList)
                .For(v => v.BindHidden())
                .To(vm => vm.IsHopRequestsEmpty);

            set.Bind(_emptyLayout)
                .For(v => v.BindVisible())
                .To(vm => vm.IsHopRequestsEmpty);

            set.Apply();

            return view;
        }
    }
}
