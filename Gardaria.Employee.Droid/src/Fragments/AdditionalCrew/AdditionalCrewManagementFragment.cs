/*
 * Builds a two-tab management screen: a row of pressable tab items above a ViewPager whose adapter
 * serves an active-requests page and an old-requests page. Pressing a tab calls ChangePage, which
 * scrolls the pager. When a page is selected, OnPageSelected marks the tab at the same index, so
 * tab and page stay in step whichever one the user drives. While the pager is dragging or
 * settling, the inner swipe-refresh layout is disabled so a horizontal swipe can't start a
 * refresh. Both refresh layouts bind to the same refresh flag and command.
 */
using Android.OS;
using AndroidX.Fragment.App;
using Android.Views;
using Android.Widget;
using AndroidX.ViewPager.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Extensions;
using MvvmCross.Commands;
using MvvmCross.DroidX;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.ViewModels;
using Gardaria.Employee.Droid.Controls.Pressables.Container;
using Gardaria.Employee.Droid.Fragments.Base;
using Gardaria.Employee.Notify.MVVM.ViewModels;
using Gardaria.Employee.Forms.Contracts.Controls;
using Gardaria.Employee.Services.IModels.Pressables;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Droid.Fragments.AdditionalCrew
{
	public class AdditionalCrewManagementFragment : BaseFragment
	{
		/// <summary>
		/// These three views are kept in fields because the event handlers below use them after
		/// CreateView returns.
		/// </summary>
		private PressableScrollableCollection _pressableContainer;
		private MvxSwipeRefreshLayout _refreshLayout;
		private ViewPager _viewPager;

		public override View CreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
			AddLoadingOverlay(true);

			View fragment = inflater.Inflate(Resource.Layout.fragment_additional_crew_management, null);

			MvxSwipeRefreshLayout refreshLayout = fragment.FindViewById<MvxSwipeRefreshLayout>(Resource.Id.base_scrollable_container_refreshlayout);
			refreshLayout.SetColorSchemeResources(Resource.Color.secondaryColor);

			TextView errorMessageLine1 = fragment.FindViewById<TextView>(Resource.Id.error_view_string_first);
			errorMessageLine1.Text = AppResources.AdditionalCrew_ErrorMessage_Line1;

			TextView errorMessageLine2 = fragment.FindViewById<TextView>(Resource.Id.error_view_string_second);
			errorMessageLine2.Text = AppResources.AdditionalCrew_ErrorMessage_Line2;

			_pressableContainer = fragment.FindViewById<PressableScrollableCollection>(Resource.Id.additional_crew_management_pressable_container);
			// Item order must match the adapter: index 0 is the active page and index 1 the old
			// page, because OnPageSelected looks up the tab by page position.
			_pressableContainer.ItemsSource = new MvxObservableCollection<IPressable>
			{
				new ColoredPressableItem
				{
					// This item starts pressed because the pager opens on page 0.
					Value = AppResources.AdditionalCrewManagement_Active,
					Pressed = true,
					Command = new MvxCommand(() => {
						ChangePage(0);
					})
				},
				new ColoredPressableItem
				{
					Value = AppResources.AdditionalCrewManagement_Old,
					Pressed = false,
					Command = new MvxCommand(() => {
						ChangePage(1);
					})
				}
			};

			// Busy text is set once here rather than bound to the view model.
			LoadingOverlay.BusyText = AppResources.Loading_Wait_Moment;

			_viewPager = fragment.FindViewById<ViewPager>(Resource.Id.additional_crew_management_viewpager);
			// Passing this fragment lets the adapter give both pages its binding context and view
			// model.
			_viewPager.Adapter = new AdditionalCrewManagementPagerAdapter((Xamarin.Essentials.Platform.CurrentActivity as MvxFormsApplicationActivity).SupportFragmentManager, this);

			// Removing the handler first keeps it attached at most once to this pager, even if
			// this code runs again for the same view.
			_viewPager.PageSelected -= OnPageSelected;
			_viewPager.PageSelected += OnPageSelected;

			_refreshLayout = fragment.FindViewById<MvxSwipeRefreshLayout>(Resource.Id.additional_crew_management_swiperefresh);
			_refreshLayout.SetColorSchemeResources(Resource.Color.secondaryColor);

			_viewPager.PageScrollStateChanged -= PageStateChanged;
			_viewPager.PageScrollStateChanged += PageStateChanged;

			var set = this.CreateBindingSet<AdditionalCrewManagementFragment, AdditionalCrewManagementViewModel>();

			// Refresh Layout
			set.Bind(_refreshLayout).For(p => p.Refreshing).To(vm => vm.IsRefreshing);
			// This is the layout wrapping the pager, whose Enabled flag PageStateChanged toggles.
			set.Bind(_refreshLayout).For(p => p.RefreshCommand).To(vm => vm.RefreshAdditionalCrewRequestCommand);
			
			set.Bind(refreshLayout).For(p => p.Refreshing).To(vm => vm.IsRefreshing);
			set.Bind(refreshLayout).For(p => p.RefreshCommand).To(vm => vm.RefreshAdditionalCrewRequestCommand);

			// The error-view refresh layout is visible only while HasErrors is true.
			set.Bind(refreshLayout).For(x => x.BindVisible()).To(vm => vm.HasErrors);

			set.Apply();

            return fragment;
        }

		private void PageStateChanged(object sender, ViewPager.PageScrollStateChangedEventArgs e)
		{
			// State 0 is the idle scroll state, so refresh is allowed only when the pager is at
			// rest and disabled while dragging or settling.
			_refreshLayout.Enabled = e.State == 0;
		}

		private void OnPageSelected(object sender, ViewPager.PageSelectedEventArgs e)
		{
			// Page position maps to the tab at the same index; selecting page 1 marks the second
			// tab, the old-requests one, as selected.
			_pressableContainer.SelectedItem = _pressableContainer.ItemsSource.ElementAt(e.Position) as IPressable;
		}

		private void ChangePage(int page)
		{
			// Smooth-scrolls the pager, which then raises PageSelected and updates the tab
			// highlight.
			_viewPager.SetCurrentItem(page, true);
		}
	}

	/// <summary>
	/// Creates both page fragments once and hands out the same two instances, so both pages bind to
	/// the parent fragment's view model.
	/// </summary>
	public class AdditionalCrewManagementPagerAdapter : FragmentStatePagerAdapter
	{
		private readonly AdditionalCrewManagementActiveFragment _activeFragment = new AdditionalCrewManagementActiveFragment();
		private readonly AdditionalCrewManagementOldFragment _oldFragment = new AdditionalCrewManagementOldFragment();

		public AdditionalCrewManagementPagerAdapter(AndroidX.Fragment.App.FragmentManager fm, MvvmCross.Platforms.Android.Views.Fragments.MvxFragment parentFragment) : base(fm)
		{
			// Copying binding context, data context and view model before the pages are shown lets
			// their bindings resolve against the parent's view model.
			_activeFragment.BindingContext = parentFragment.BindingContext;
			_activeFragment.DataContext = parentFragment.DataContext;
			_activeFragment.ViewModel = parentFragment.ViewModel;

			_oldFragment.BindingContext = parentFragment.BindingContext;
			_oldFragment.DataContext = parentFragment.DataContext;
			_oldFragment.ViewModel = parentFragment.ViewModel;
		}

		/// <summary>
		/// Two pages, matching the two tab items.
		/// </summary>
		public override int Count => 2;

		public override AndroidX.Fragment.App.Fragment GetItem(int position)
		{
			switch (position)
			{
				case 0:
					{
						return _activeFragment;
					}
				case 1:
					{
						return _oldFragment;
					}
				default:
					{
						// Positions other than 0 and 1 give null; with Count at 2, the pager asks
						// only for those two.
						return null;
					}
			}
		}
	}
}
