/*
 * Hosts the general and crew tabs of a simulator activity. A row of pressable items sits above a
 * ViewPager whose pages SimulatorActivityPageAdapter supplies. Tapping an item moves the pager to
 * that item's index through ChangePage. Once scrolling settles, OnPageScrollEnded marks the item
 * at the pager's current index as selected, so both directions of navigation stay matched by
 * position. CreateView must run first, because both handlers read the fields it assigns.
 */
using Android.OS;
using Android.Views;
using AndroidX.ViewPager.Widget;
using MvvmCross.Binding.Extensions;
using MvvmCross.Commands;
using MvvmCross.Platforms.Android;
using MvvmCross.ViewModels;
using Gardaria.Employee.Droid.Controls.Pressables.Container;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Calendar.Activities.Simulator;
using Gardaria.Employee.Droid.Fragments.Base;
using Gardaria.Employee.Forms.Contracts.Controls;
using Gardaria.Employee.Services.IModels.Pressables;
using Gardaria.Employee.Notify.Resources;
using Android.Graphics;
using Xamarin.Essentials;
using MvvmCross.Binding.BindingContext;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.Activities;

namespace Gardaria.Employee.Droid.Fragments.Calendar.Activities.Simulator
{
    public class SimulatorActivityFragment : BaseFragment
    {
        private ViewPager _viewPager;
        private PressableScrollableCollection _pressableContainer;
        public override View CreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.simulator_activity_activity_view, null);
            _pressableContainer = view?.FindViewById<PressableScrollableCollection>(Resource.Id.pressableContainer);

            // The list position equals the page index: 0 is general and 1 is crew. The general
            // item starts pressed to match the pager's initial page 0.
            _pressableContainer.ItemsSource = new MvxObservableCollection<IPressable>()
            {
                new ColoredPressableItem { Value = AppResources.Calendar_Activity_General_Page_Title, Pressed = true, Command = new MvxCommand(() => ChangePage(0)) },
                new ColoredPressableItem { Value = AppResources.Calendar_Activity_Crew_Page_Title, Pressed = false, Command = new MvxCommand(() => ChangePage(1)) }
            };

            _viewPager = view?.FindViewById<ViewPager>(Resource.Id.viewPager);

            // If the current activity is not an MvxFormsApplicationActivity, the null-conditional
            // cast passes a null fragment manager to the adapter.
            _viewPager.Adapter = new SimulatorActivityPageAdapter((Platform.CurrentActivity as MvxFormsApplicationActivity)?.SupportFragmentManager, this);
            // The handler is detached and then attached again, so repeated CreateView calls on
            // this instance leave one subscription.
            _viewPager.PageScrollStateChanged -= OnPageScrollEnded;
            _viewPager.PageScrollStateChanged += OnPageScrollEnded;

            var set = this.CreateBindingSet<SimulatorActivityFragment, SimulatorActivityViewModel>();
            set.Apply();

            return view;
        }

        private void ChangePage(int page)
        {
            _viewPager.SetCurrentItem(page, true);
        }

        private void OnPageScrollEnded(object sender, ViewPager.PageScrollStateChangedEventArgs e)
        {
            var viewPager = sender as ViewPager;

            // Intermediate drag and settle states are ignored, so the selection is updated once
            // per finished scroll.
            if (e.State == ViewPager.ScrollStateIdle)
            {
                // The pager's current index picks the matching item; for example, settling on page
                // 1 selects the crew item.
                _pressableContainer.SelectedItem = _pressableContainer.ItemsSource.ElementAt(viewPager.CurrentItem) as IPressable;
            }
        }
    }
}
