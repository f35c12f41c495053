/*
 * Hosts the two deferred-HIL lists in a view pager, with a row of pressable tabs above it. The
 * tabs are built from the view model's CanSeeHil1 and CanSeeHil2 flags. Pressing a tab moves the
 * pager, and swiping the pager selects the matching tab, so tab order must match page order. The
 * flags are read inside CreateView, so ViewModel has to be a DeferredHilsViewModel by then.
 */
using System.Collections.Generic;
using Android.OS;
using Android.Runtime;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Extensions;
using MvvmCross.Forms.Platforms.Android.Views;
using MvvmCross.ViewModels;
using Gardaria.Employee.Droid.Controls.Pressables.Container;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Calendar.Activities.Flight;
using Gardaria.Employee.Droid.Fragments.Base;
using Gardaria.Employee.Forms.Contracts.Controls;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.Activities.Flight;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.IModels.Pressables;
using Xamarin.Essentials;
using AndroidX.ViewPager.Widget;

namespace Gardaria.Employee.Droid.Fragments.Calendar.Activities.Flight
{
    [Register("gardaria.employee.droid.fragments.calendar.activities.flight.DeferredHilsFragment")]
    public class DeferredHilsFragment : BaseFragment
    {
        ViewPager _viewPager;

        internal DeferredHilsViewModel ViewModel => base.ViewModel as DeferredHilsViewModel;
        /// <summary>
        /// With only one list there is nothing to switch between, so the tab row is hidden unless
        /// both flags are true.
        /// </summary>
        internal bool CanSeePressableContainer => ViewModel.CanSeeHil1 && ViewModel.CanSeeHil2;
        internal PressableScrollableCollection PressableContainer { get; private set;  }

        public override View CreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view;
            view = inflater.Inflate(Resource.Layout.fragment_calendar_activity_deferred_hils, null);

            PressableContainer = view?.FindViewById<PressableScrollableCollection>(Resource.Id.deferred_hils_pressableContainer);

            PressableContainer.ItemsSource = new MvxObservableCollection<IPressable>(PopulatePressableItems());
            PressableContainer.Visibility = CanSeePressableContainer ? ViewStates.Visible : ViewStates.Gone;

            _viewPager = view?.FindViewById<ViewPager>(Resource.Id.deferred_hils_viewPager);

            _viewPager.Adapter = new DeferredHilsPageAdapter((Platform.CurrentActivity as MvxFormsApplicationActivity)?.SupportFragmentManager, this);
            // Removing the handler before adding it keeps a single subscription if CreateView runs
            // again on this instance, so one swipe does not select the tab twice.
            _viewPager.PageSelected -= OnPageSelected;
            _viewPager.PageSelected += OnPageSelected;
        
            var bindingSet = this.CreateBindingSet<DeferredHilsFragment, DeferredHilsViewModel>();
            bindingSet.Apply();

            return view;
        }

        void ChangePage(int page)
        {
            _viewPager.SetCurrentItem(page, true);
        }

        void OnPageSelected(object sender, ViewPager.PageSelectedEventArgs e)
        {
            // e.Position indexes the tab list directly, which relies on the tabs being added in
            // the same order as the pager's pages.
            PressableContainer.SelectedItem = PressableContainer.ItemsSource.ElementAt(e.Position) as IPressable;
        }

        IEnumerable<IPressable> PopulatePressableItems()
        {
            var colorCollection = new List<IPressable>();

            if (ViewModel.CanSeeHil1)
            {
                colorCollection.Add(new ColoredPressableItem
                {
                    Value = AppResources.Calendar_Activity_Deferred_Page_Hil1_Literal, Pressed = true, Command = new MvvmCross.Commands.MvxCommand(() => {
                        ChangePage(0);
                    })
                });
            }

            if (ViewModel.CanSeeHil2)
            {
                colorCollection.Add(new ColoredPressableItem {
                    Value = AppResources.Calendar_Activity_Deferred_Page_Hil2_Literal, Pressed = false, Command = new MvvmCross.Commands.MvxCommand(() => {
                        // Hil2 is page 1 when the Hil1 tab exists, and page 0 otherwise. For
                        // example, with CanSeeHil1 false this is the only tab, so it points at the
                        // pager's first page.
                        ChangePage(ViewModel.CanSeeHil1 ? 1 : 0);
                    })
                });
            }

            return colorCollection;
        }
    }
}
