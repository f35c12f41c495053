/*
 * Builds the additional crew request list screen from its layout and binds it to
 * AdditionalCrewListViewModel. The adapter and the header decoration share one SectionCallback and
 * feed the same recycler view. One binding set ties the refresh layout, the list, the delete
 * command, the empty state and the new request button to the view model. It takes effect only when
 * Apply runs at the end.
 */
using Android.Widget;
using Gardaria.Employee.Droid.Fragments.Base;
using MvvmCross.DroidX;
using Gardaria.Employee.Droid.Controls;
using MvvmCross.DroidX.RecyclerView;
using Android.OS;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.AdditionalCrew;
using Gardaria.Employee.Droid.CustomRecyclerViews.Decorators;
using Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.Base;
using Gardaria.Employee.Notify.MVVM.ViewModels;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Droid.Fragments.AdditionalCrew
{
	/// <summary>
	/// The crew member's additional crew requests: the empty state, the list under pull to refresh,
	/// and the new request button.
	/// </summary>
	public class AdditionalCrewListFragment : BaseFragment
	{
		/// <summary>
		/// The empty state's container: only its visibility follows IsEmptyList, and the recycler
		/// view is left visible here.
		/// </summary>
		private LinearLayout _imageEmpty;
		private TextView _textViewDescription;
		private TextView _textViewDescriptionBold;
		private MvxSwipeRefreshLayout _refreshLayout;
		private MvxRecyclerView _reservationsRecyclerView;
		private SvgImageButton _newCrewExtraButton;

		public override View CreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			AddLoadingOverlay();

			// Inflated without a parent, so the root's XML layout parameters are not resolved
			// against container; the caller attaches the returned view.
			View fragment = inflater.Inflate(Resource.Layout.fragment_additional_crew_list, null);

			_imageEmpty = fragment.FindViewById<LinearLayout>(Resource.Id.additional_crew_list_empty);
			_textViewDescriptionBold = fragment.FindViewById<TextView>(Resource.Id.additional_crew_list_empty_text_bold);
			// The empty-state texts are set once from AppResources here, not bound, so they stay
			// fixed while this view lives.
			_textViewDescriptionBold.Text = AppResources.AdditionalCrewList_EmptyList_TextBold;
			_textViewDescription = fragment.FindViewById<TextView>(Resource.Id.additional_crew_list_empty_description);
			_textViewDescription.Text = AppResources.AdditionalCrewList_EmptyList_Description;

			_refreshLayout = fragment.FindViewById<MvxSwipeRefreshLayout>(Resource.Id.additional_crew_list_refreshlayout);
			// Sets the colour of the pull-to-refresh spinner.
			_refreshLayout.SetColorSchemeResources(Resource.Color.secondaryColor);

			// The adapter and the header decoration share one callback, so the active and old
			// section headers follow the adapter's sections.
			var sectionCallback = new SectionCallback<string>();
			// Header rows are built from the procedure_separator layout, and the title goes into
			// its Resource.Id.title view.
			var headerDecoration = new StringRecyclerSectionItemDecorator(sectionCallback, Resource.Layout.procedure_separator, Resource.Id.title);
			var adapter = new AdditionalCrewAdapter(sectionCallback, headerDecoration);

			_reservationsRecyclerView = fragment.FindViewById<MvxRecyclerView>(Resource.Id.additional_crew_list_recyclerview);
			// The decoration is registered before the adapter is set, so headers are in place from
			// the first layout pass.
			_reservationsRecyclerView.AddItemDecoration(headerDecoration);
			_reservationsRecyclerView.Adapter = adapter;

			_newCrewExtraButton = fragment.FindViewById<SvgImageButton>(Resource.Id.additional_crew_list_new_button);

			var set = this.CreateBindingSet<AdditionalCrewListFragment, AdditionalCrewListViewModel>();
			// IsRefreshing drives the spinner, and a pull runs
			// RefreshAdditionalCrewRequestCommand.
			set.Bind(_refreshLayout).For(p => p.Refreshing).To(vm => vm.IsRefreshing);
			set.Bind(_refreshLayout).For(p => p.RefreshCommand).To(vm => vm.RefreshAdditionalCrewRequestCommand);
			// The info text is read when an active row binds, so it goes in before the rows.
			set.Bind(adapter).For(v => v.ConfigurationString).To(vm => vm.AdditionalCrewConfigurationString);
			set.Bind(adapter).For(v => v.OriginalSource).To(vm => vm.AdditionalCrewRequestList);
			// The adapter receives the delete command for its rows to invoke.
			set.Bind(adapter).For(v => v.Command).To(vm => vm.DeleteDeleteActiveAdditionalCrewRequestCommand);
			// The empty container is shown while IsEmptyList is true and hidden otherwise.
			set.Bind(_imageEmpty).For(v => v.BindVisible()).To(vm => vm.IsEmptyList);
			// The Click event is bound by its name, so a tap runs NewAdditionalCrewCommand.
			set.Bind(_newCrewExtraButton).For(nameof(SvgImageButton.Click)).To(vm => vm.NewAdditionalCrewCommand);
			set.Apply();

			return fragment;
		}
	}
}
