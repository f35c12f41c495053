/*
 * Hosts the two tabs of a ground training activity: a row of pressable items above a ViewPager
 * whose pages come from GroundActivityPageAdapter. Pressing an item calls ChangePage with its
 * index, which scrolls the pager. When scrolling comes to rest, OnPageScrollEnded selects the item
 * at the pager's current index, so the items and pages match by position. Both fields are set in
 * CreateView and read later by these handlers.
 */
using Android.OS;
using Android.Views;
using AndroidX.ViewPager.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Extensions;
using MvvmCross.Commands;
using MvvmCross.Platforms.Android;
using MvvmCross.ViewModels;
using Gardaria.Employee.Droid.Controls.Pressables.Container;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Calendar.Activities.Ground;
using Gardaria.Employee.Droid.Fragments.Base;
using Gardaria.Employee.Forms.Contracts.Controls;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.Activities;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.IModels.Pressables;
using Xamarin.Essentials;

namespace Gardaria.Employee.Droid.Fragments.Calendar.Activities.Ground
{
    public class GroundTrainingActivityFragment : BaseFragment
    {
        private ViewPager _viewPager;
        private PressableScrollableCollection _pressableContainer;
        public override View CreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.ground_training_activity_view, null);

            _pressableContainer = view?.FindViewById<PressableScrollableCollection>(Resource.Id.pressableContainer);

            // Item order is the page order: index 0 is the general page and index 1 is the crew
            // page, matching the ChangePage arguments and the lookup in OnPageScrollEnded. The
            // first item starts pressed because the pager opens on page 0.
            _pressableContainer.ItemsSource = new MvxObservableCollection<IPressable>()
            {
                new ColoredPressableItem { Value = AppResources.Calendar_Activity_General_Page_Title, Pressed = true, Command = new MvxCommand(() => ChangePage(0)) },
                new ColoredPressableItem { Value = AppResources.Calendar_Activity_Crew_Page_Title, Pressed = false, Command = new MvxCommand(() => ChangePage(1)) }
            };

            _viewPager = view?.FindViewById<ViewPager>(Resource.Id.viewPager);

            // The fragment manager comes from the current platform activity; if that activity is
            // not an MvxFormsApplicationActivity, the adapter receives null.
            _viewPager.Adapter = new GroundActivityPageAdapter((Platform.CurrentActivity as MvxFormsApplicationActivity)?.SupportFragmentManager, this);
            // Removing the handler before adding it keeps it attached only once, even if
            // CreateView runs again on the same instance.
            _viewPager.PageScrollStateChanged -= OnPageScrollEnded;
            _viewPager.PageScrollStateChanged += OnPageScrollEnded;

            var set = this.CreateBindingSet<GroundTrainingActivityFragment, GroundTrainingActivityViewModel>();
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

            // Only the idle state is handled, so the selection changes once per settled page
            // rather than during every drag.
            if (e.State == ViewPager.ScrollStateIdle)
            {
                _pressableContainer.SelectedItem = _pressableContainer.ItemsSource.ElementAt(viewPager.CurrentItem) as IPressable;
            }
        }
    }
}
