/*
 * Builds a two-page screen: one page for available routes and one for the user's own requests,
 * switched by a pair of tab items or by swiping a ViewPager. Both tabs and swipes go through
 * ChangePage, which moves the pager and shows or hides the "last update" row depending on whether
 * the current page's list is empty. The two empty flags arrive by binding from HopViewModel and
 * are also read directly when switching pages. HopPagerAdapter gives both child fragments this
 * fragment's view model, so every page binds against the same HopViewModel.
 */
using System.Linq;

using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using AndroidX.ViewPager.Widget;

using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Extensions;
using MvvmCross.Commands;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Forms.Platforms.Android.Views;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.DroidX;

using Gardaria.Employee.Droid.Controls.Images;
using Gardaria.Employee.Droid.Controls.Pressables.Container;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Hop;
using Gardaria.Employee.Droid.CustomRecyclerViews.Decorators;
using Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.Base;
using Gardaria.Employee.Droid.Fragments.Base;
using Gardaria.Employee.Forms;
using Gardaria.Employee.Forms.Contracts.Controls;
using Gardaria.Employee.Forms.Converters;
using Gardaria.Employee.Notify.MVVM.ViewModels.HopOn;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.IModels.Pressables;

using Xamarin.Essentials;

using Platform = Xamarin.Essentials.Platform;

namespace Gardaria.Employee.Droid.Fragments.Hop
{
    public class HopFragment : BaseFragment
    {
        /// <summary>
        /// These views are found in CreateView. The property setters and event handlers below use
        /// them, so they must be set before the bindings are applied.
        /// </summary>
        private MvxSwipeRefreshLayout _refreshLayout;
        private TextView _updateText;
        private TextView _updateValue;
        private LinearLayout _updateLayout;
        private PressableScrollableCollection _pressableContainer;
        private ViewPager _viewPager;
        private SvgImageView _updateImage;
        
        private bool _isHopRoutesEmpty;
        /// <summary>
        /// Set by binding from the view model. The setter changes the update row only while page 0
        /// is showing, so an update that arrives while the requests page is open leaves that page's
        /// row alone. ChangePage reads the flag again when page 0 is shown.
        /// </summary>
        public bool IsHopRoutesEmpty 
        { 
            get => _isHopRoutesEmpty;
            set 
            { 
                _isHopRoutesEmpty = value;
                if(_viewPager.CurrentItem == 0)
                    _updateLayout.Visibility = _isHopRoutesEmpty ? ViewStates.Gone : ViewStates.Visible;
            }
        }
        private bool _isHopRequestsEmpty;

        /// <summary>
        /// Works the same way as IsHopRoutesEmpty, but only acts while page 1 is showing.
        /// </summary>
        public bool IsHopRequestsEmpty
        {
            get => _isHopRequestsEmpty;
            set
            {
                _isHopRequestsEmpty = value;
                if (_viewPager.CurrentItem == 1)
                    _updateLayout.Visibility = _isHopRequestsEmpty ? ViewStates.Gone : ViewStates.Visible;
            } 

        }

        /// <summary>
        /// The pager is set up before set.Apply(). Applying the bindings can call the IsHop*Empty
        /// setters, and those setters read _viewPager.CurrentItem.
        /// </summary>
        public override View CreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            AddLoadingOverlay(true);
            View view = inflater.Inflate(Resource.Layout.HopLayout, null);
            //Defining variables
            _refreshLayout = view.FindViewById<MvxSwipeRefreshLayout>(Resource.Id.refreshLayout);
            _updateText = view.FindViewById<TextView>(Resource.Id.updateTextView);
            _updateValue = view.FindViewById<TextView>(Resource.Id.updateValueTextView);
            _updateLayout = view.FindViewById<LinearLayout>(Resource.Id.updateLayout);

            _refreshLayout = view.FindViewById<MvxSwipeRefreshLayout>(Resource.Id.refreshLayout);
            _refreshLayout.SetColorSchemeResources(Resource.Color.colorPrimary);
            _updateImage = view.FindViewById<SvgImageView>(Resource.Id.updateImage);
            _updateText.Text = AppResources.HopOn_Last_Update;

            _pressableContainer = view.FindViewById<PressableScrollableCollection>(Resource.Id.pressableContainer);

            // The order of these items must match the pager positions. OnPageSelected picks a tab
            // by index, so item 0 goes with page 0 (routes) and item 1 with page 1 (requests).
            _pressableContainer.ItemsSource = new MvvmCross.ViewModels.MvxObservableCollection<IPressable>
            {
                new ColoredPressableItem
                {
                    Value = AppResources.HopOn_Available_Routes,
                    Pressed = true,
                    Command = new MvxCommand(() => ChangePage(0)),
                },
                new ColoredPressableItem
                {
                    Value = AppResources.HopOn_My_Requests,
                    Pressed = false,
                    Command = new MvxCommand(() => ChangePage(1)),
                },
            };

            LoadingOverlay.BusyText = AppResources.Loading_Wait_Moment;

            //setting up the pager
            _viewPager = view.FindViewById<ViewPager>(Resource.Id.viewPager);
            // The adapter receives this fragment so that both pages can copy its binding context
            // and view model.
            _viewPager.Adapter = new HopPagerAdapter((Platform.CurrentActivity as MvxFormsApplicationActivity).SupportFragmentManager, this);
            // Removing the handler before adding it means a second CreateView on the same instance
            // does not attach it twice.
            _viewPager.PageSelected -= OnPageSelected;
            _viewPager.PageSelected += OnPageSelected;
            _refreshLayout = view.FindViewById<MvxSwipeRefreshLayout>(Resource.Id.refreshLayout);
            _refreshLayout.SetColorSchemeResources(Resource.Color.colorPrimary);
            _viewPager.PageScrollStateChanged -= PageStateChanged;
            _viewPager.PageScrollStateChanged += PageStateChanged;
            var set = this.CreateBindingSet<HopFragment, HopViewModel>();
            set.Bind(this).For(p => p.IsHopRoutesEmpty)
                .To(vm => vm.IsHopRoutesEmpty);
            set.Bind(this).For(p => p.IsHopRequestsEmpty)
                .To(vm => vm.IsHopRequestsEmpty);

            set.Bind(_refreshLayout).For(p => p.Refreshing)
                .To(vm => vm.IsRefreshing);
            set.Bind(_refreshLayout).For(p => p.RefreshCommand)
                .To(vm => vm.RefreshHopListCommand);

            // Shows LastUpdated as text, formatted by the converter with the given pattern string.
            set.Bind(_updateValue)
                .To(vm => vm.LastUpdated)
                .WithConversion<DateTimeToStringFormatConverter>(" dd/MM/yy HH:mm LT");
            // While IsBusy is true, the time, the label and the icon of the update row are all
            // hidden together.
            set.Bind(_updateValue)
                .For(v => v.BindHidden())
                .To(vm => vm.IsBusy);
            set.Bind(_updateText)
                .For(v => v.BindHidden())
                .To(vm => vm.IsBusy);

            set.Bind(_updateImage)
                .For(v => v.BindHidden())
                .To(vm => vm.IsBusy);

            set.Apply();
            return view;
        }

        /// <summary>
        /// ViewPager scroll states are 0 = idle, 1 = dragging and 2 = settling. Pull-to-refresh is
        /// turned off during a horizontal drag or settle, so the swipe does not start a refresh,
        /// and it is turned back on once the pager is idle.
        /// </summary>
        private void PageStateChanged(object sender, ViewPager.PageScrollStateChangedEventArgs e)
        {
			switch (e.State)
			{
                case 0:
                    this._refreshLayout.Enabled = true;
					break;
				case 1:
                case 2:
                    this._refreshLayout.Enabled = false;
					break;
            }
        }

        /// <summary>
        /// Runs for swipes and for programmatic page changes. It highlights the tab at the same
        /// index as the new page, then updates the update row for that page.
        /// </summary>
        private void OnPageSelected(object sender, ViewPager.PageSelectedEventArgs e)
        {
            _pressableContainer.SelectedItem = _pressableContainer.ItemsSource.ElementAt(e.Position) as IPressable;
            ChangePage(e.Position);
        }

        private void ChangePage(int page) 
        {
            // This moves the pager with animation. When a tab is tapped, the page change raises
            // PageSelected, which then syncs the tab highlight.
            _viewPager.SetCurrentItem(page, true);
            switch (page) 
            {
                case 0:
                    // Reads the view model directly rather than the cached field. For example,
                    // switching to page 0 while IsHopRoutesEmpty is true sets the row to Gone.
                    // Page numbers other than 0 or 1 leave the visibility unchanged.
                    _updateLayout.Visibility = ((HopViewModel)ViewModel).IsHopRoutesEmpty ? ViewStates.Gone : ViewStates.Visible;
                    break;
                case 1:
                    _updateLayout.Visibility = ((HopViewModel)ViewModel).IsHopRequestsEmpty ? ViewStates.Gone : ViewStates.Visible;
                    break;
            }
        }
    }

    /// <summary>
    /// Two fixed pages. Both fragments are created once with the adapter, and GetItem returns those
    /// same instances each time.
    /// </summary>
    public class HopPagerAdapter : FragmentStatePagerAdapter
    {
        private readonly HopListViewFragment _hopListFragment = new HopListViewFragment();
        private readonly MyHopResquestsFragment _myHopRequestFragment = new MyHopResquestsFragment();

        /// <summary>
        /// Copying the parent's BindingContext, DataContext and ViewModel makes each child's
        /// binding set resolve against the same HopViewModel as HopFragment.
        /// </summary>
        public HopPagerAdapter(FragmentManager fm, MvxFragment parentFragment) : base(fm)
        {
            _hopListFragment.BindingContext = parentFragment.BindingContext;
            _hopListFragment.DataContext = parentFragment.DataContext;
            _hopListFragment.ViewModel = parentFragment.ViewModel;

            _myHopRequestFragment.BindingContext = parentFragment.BindingContext;
            _myHopRequestFragment.DataContext = parentFragment.DataContext;
            _myHopRequestFragment.ViewModel = parentFragment.ViewModel;
        }

        public override int Count => 2;

        public override Fragment GetItem(int position)
        {
            switch (position)
            {
                case 0:
                    return _hopListFragment;
                case 1:
                    return _myHopRequestFragment;
                // Only positions 0 and 1 exist, because Count is 2.
                default:
                    return null;
            }
        }
    }
}
