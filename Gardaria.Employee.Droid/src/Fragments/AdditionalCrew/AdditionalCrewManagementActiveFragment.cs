using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Views.Fragments;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.AdditionalCrew;
using Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.AdditionalCrew;
using Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.Base;
using Gardaria.Employee.Notify.MVVM.Models.AdditionalCrew;
using Gardaria.Employee.Notify.MVVM.ViewModels;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Droid.Fragments.AdditionalCrew
{
    /// <summary>
    /// Active tab of the additional crew management: the open requests grouped by flight, each
    /// with its approve or reject and seat buttons, or an empty-list message when there are none.
    /// It binds to the management view model its pager gives it.
    /// </summary>
    public class AdditionalCrewManagementActiveFragment : MvxFragment
    {
        private global::AndroidX.ConstraintLayout.Widget.ConstraintLayout _emptyListLayout;
        private TextView _emptyText;
        private MvxRecyclerView _activeRecyclerView;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // One callback is shared by the adapter and the flight header decoration, so the
            // headers drawn follow the adapter's sections.
            var sectionCallback = new SectionCallback<KeyFlightAdditionalCrew>();
            var headerDecoration = new AdditionalFlightKeySectionItemDecorator(sectionCallback);
            var adapter = new AdditionalCrewManagementActiveAdapter(sectionCallback, headerDecoration);
            var root = CreateTabView(Context ?? inflater.Context, adapter, headerDecoration, AppResources.AdditionalCrewManagement_Active_EmptyList,
                out _activeRecyclerView, out _emptyListLayout, out _emptyText);

            var set = this.CreateBindingSet<AdditionalCrewManagementActiveFragment, AdditionalCrewManagementViewModel>();
            set.Bind(adapter).For(v => v.OriginalSource).To(vm => vm.ActiveRequest);
            set.Bind(adapter).For(v => v.ChangeStatusCommand).To(vm => vm.ChangeStatusAdditionalCrewCommand);
            set.Bind(adapter).For(v => v.AssingSeatCommand).To(vm => vm.AssignSeatCommand);
            // The list and the empty message take turns, following the same flag.
            set.Bind(_activeRecyclerView).For(v => v.BindHidden()).To(vm => vm.IsActiveEmptyList);
            set.Bind(_emptyListLayout).For(v => v.BindVisible()).To(vm => vm.IsActiveEmptyList);
            set.Apply();

            return root;
        }

        /// <summary>
        /// A tab's view: the list of requests, with the adapter and its flight headers, over the
        /// empty-list message.
        /// </summary>
        internal static FrameLayout CreateTabView(Context context, IMvxRecyclerAdapter adapter, RecyclerView.ItemDecoration headerDecoration, string emptyMessage,
            out MvxRecyclerView recyclerView, out global::AndroidX.ConstraintLayout.Widget.ConstraintLayout emptyListLayout, out TextView emptyText)
        {
            var root = new FrameLayout(context);

            recyclerView = new MvxRecyclerView(context, null)
            {
                LayoutParameters = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent)
            };
            recyclerView.SetLayoutManager(new LinearLayoutManager(context));
            recyclerView.AddItemDecoration(headerDecoration);
            recyclerView.Adapter = adapter;

            emptyListLayout = new global::AndroidX.ConstraintLayout.Widget.ConstraintLayout(context)
            {
                LayoutParameters = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent)
            };
            emptyText = new TextView(context)
            {
                Text = emptyMessage,
                Gravity = GravityFlags.Center
            };
            emptyListLayout.AddView(emptyText);

            root.AddView(recyclerView);
            root.AddView(emptyListLayout);
            return root;
        }
    }
}
