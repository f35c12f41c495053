/*
 * Hosts a flight activity as a tabbed screen. A PressableScrollableCollection acts as the tab
 * header, and a ViewPager holds the general page, the flights page and, when the view model allows
 * it, the deferreds page. A header tap calls ChangePage, which scrolls the pager. When scrolling
 * goes idle, OnPageScrollEnded selects the header item at the pager's index and, on the flights
 * page, runs RememberServiceFlowCommand, which is bound from the view model. Header items are
 * matched to pages by position, so their order must follow the page index constants.
 */
using Android.OS;
using Android.Views;
using AndroidX.ViewPager.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Extensions;
using MvvmCross.Commands;
using MvvmCross.Forms.Platforms.Android.Views;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using Gardaria.Employee.Droid.Controls.Pressables.Container;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Calendar.Activities.Flight;
using Gardaria.Employee.Droid.Fragments.Base;
using Gardaria.Employee.Forms.Contracts.Controls;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.Activities;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.IModels.Pressables;

namespace Gardaria.Employee.Droid.Fragments.Calendar.Activities.Flight
{
  public class FlightActivityFragment : BaseFragment
  {
    /// <summary>
    /// Bound to the view model's command in CreateView; it can be null until the binding applies,
    /// which the null-conditional calls tolerate.
    /// </summary>
    public MvxCommand RememberServiceFlowCommand { get; set; }

    /// <summary>
    /// Page indices; they are also the positions of the matching header items built in
    /// PopulatePressableItems.
    /// </summary>
    private const int GeneralPage = 0;
    private const int FlightsPage = 1;
    private const int DeferredsPage = 2;

    internal PressableScrollableCollection PressableContainer { get; private set; }

    private ViewPager _viewPager;

    public override View CreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
      View view = inflater.Inflate(Resource.Layout.fragment_activity_flight, null);

      AddLoadingOverlay(true);
      PressableContainer = view?.FindViewById<PressableScrollableCollection>(Resource.Id.pressableScrollableCollection);
      // Header items are built when the view is created, so the deferreds tab reflects
      // ShowDeferreds at that moment only.
      PressableContainer.ItemsSource = new MvxObservableCollection<IPressable>(PopulatePressableItems());
      _viewPager = view?.FindViewById<ViewPager>(Resource.Id.container_activity);
      // The fragment manager comes from the current activity cast to MvxFormsApplicationActivity
      // and is null if the activity is of another type.
      _viewPager.Adapter = new FlightActivityPageAdapter((Xamarin.Essentials.Platform.CurrentActivity as MvxFormsApplicationActivity)?.SupportFragmentManager, this);
      // Removing the handler before adding it keeps at most one subscription of it on this pager.
      _viewPager.PageScrollStateChanged -= OnPageScrollEnded;
      _viewPager.PageScrollStateChanged += OnPageScrollEnded;
      // Keeps up to two pages on each side of the current one alive, so with three pages all of
      // them stay created while switching tabs.
      _viewPager.OffscreenPageLimit = 2;

      MvxFluentBindingDescriptionSet<FlightActivityFragment, FlightActivityViewModel> set = this.CreateBindingSet<FlightActivityFragment, FlightActivityViewModel>();

      set.Bind(this).For(v => v.RememberServiceFlowCommand).To(vm => vm.RememberServiceFlowCommand);

      set.Apply();

      return view;
    }

    /// <summary>
    /// Called from a header tap; the command is executed directly here only when the page is
    /// already shown, otherwise by the scroll handler when the page settles.
    /// </summary>
    private void ChangePage(int page)
    {
      // Read before SetCurrentItem, which changes CurrentItem.
      bool alreadyShown = _viewPager.CurrentItem == page;
      _viewPager.SetCurrentItem(page, true);
      if (alreadyShown)
      {
        ExecuteRememberServiceFlowCommand(page);
      }
    }

    private void OnPageScrollEnded(object sender, ViewPager.PageScrollStateChangedEventArgs e)
    {
      ViewPager viewPager = sender as ViewPager;
      // Dragging and settling states are ignored, so the work below runs once per scroll that
      // comes to rest; tapping Flights from General, for example, passes through settling and then
      // reaches idle at index 1.
      if (e.State != ViewPager.ScrollStateIdle)
      {
        return;
      }

      // The header item at the pager's index becomes selected, so a swipe keeps the header in
      // step.
      PressableContainer.SelectedItem = PressableContainer.ItemsSource.ElementAt(viewPager.CurrentItem) as IPressable;
      ExecuteRememberServiceFlowCommand(viewPager.CurrentItem);
    }

    private IEnumerable<IPressable> PopulatePressableItems()
    {
      // Only the first item starts pressed, matching the pager's initial page 0.
      List<IPressable> newItems = new List<IPressable>
      {
        new ColoredPressableItem
        {
          Value = AppResources.Calendar_Activity_General_Page_Title,
          Pressed = true,
          Command = new MvxCommand(() => ChangePage(GeneralPage))
        },

        new ColoredPressableItem
        {
          Value = AppResources.Calendar_Activity_Flights_Page_Title,
          Pressed = false,
          Command = new MvxCommand(() => ChangePage(FlightsPage))
        }
      };

      // Added only when the view model is a FlightActivityViewModel with ShowDeferreds true; a
      // null or other view model gives false.
      if ((ViewModel as FlightActivityViewModel)?.ShowDeferreds ?? false)
      {
        newItems.Add(new ColoredPressableItem
        {
          Value = AppResources.Calendar_Activity_Deferreds_Page_Title,
          Pressed = false,
          Command = new MvxCommand(() => ChangePage(DeferredsPage))
        });
      }

      return newItems;
    }

    private void ExecuteRememberServiceFlowCommand(int page)
    {
      // Only arriving at or re-tapping the flights page runs the command; the other pages do
      // nothing here.
      if (page == FlightsPage)
      {
        RememberServiceFlowCommand?.Execute();
      }
    }
  }
}
