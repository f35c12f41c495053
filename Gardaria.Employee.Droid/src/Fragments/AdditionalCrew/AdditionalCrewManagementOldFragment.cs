/*
 * Builds the Previous tab on the shared tab view that
 * AdditionalCrewManagementActiveFragment.CreateTabView returns. That method gives back the
 * recycler view, empty layout and empty text through out parameters. The adapter and the
 * flight-key header decoration share one SectionCallback. A binding set against
 * AdditionalCrewManagementViewModel feeds OldRequest into the adapter. The same binding set uses
 * IsOldEmptyList to switch between the list and the empty message.
 */
using Android.Widget;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Views.Fragments;
using Android.OS;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.AdditionalCrew;
using Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.AdditionalCrew;
using Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.Base;
using Gardaria.Employee.Notify.MVVM.Models.AdditionalCrew;
using Gardaria.Employee.Notify.MVVM.ViewModels;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Droid.Fragments.AdditionalCrew
{
    /// <summary>
    /// Previous tab of the additional crew management: the closed requests grouped by flight, or an
    /// empty-list message when there are none.
    /// </summary>
    public class AdditionalCrewManagementOldFragment : MvxFragment
    {
        /// <summary>
        /// Assigned through CreateTabView's out parameters, not looked up by id in this class.
        /// </summary>
        private global::AndroidX.ConstraintLayout.Widget.ConstraintLayout _emptyListLayout;
        private TextView _emptyText;
        private MvxRecyclerView _oldRecyclerView;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // One callback is shared by the adapter and the flight header decoration, as in the
            // Active tab.
            var sectionCallback = new SectionCallback<KeyFlightAdditionalCrew>();
            var headerDecoration = new AdditionalFlightKeySectionItemDecorator(sectionCallback);
            var adapter = new AdditionalCrewManagementOldAdapter(sectionCallback, headerDecoration);
            // Context falls back to the inflater's context when the fragment has none yet; the
            // empty-list message for this tab is passed in as text.
            var root = AdditionalCrewManagementActiveFragment.CreateTabView(Context ?? inflater.Context, adapter, headerDecoration, AppResources.AdditionalCrewManagement_Old_EmptyList,
                out _oldRecyclerView, out _emptyListLayout, out _emptyText);

            var set = this.CreateBindingSet<AdditionalCrewManagementOldFragment, AdditionalCrewManagementViewModel>();
            set.Bind(adapter).For(v => v.OriginalSource).To(vm => vm.OldRequest);
            // Both bindings read IsOldEmptyList, so exactly one shows. When the flag is true, the
            // list is hidden and the empty layout is visible, and when it is false it is the other
            // way round.
            set.Bind(_oldRecyclerView).For(v => v.BindHidden()).To(vm => vm.IsOldEmptyList);
            set.Bind(_emptyListLayout).For(v => v.BindVisible()).To(vm => vm.IsOldEmptyList);
            set.Apply();

            return root;
        }
    }
}
