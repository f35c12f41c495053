/*
 * Builds the evaluation screen for a cabin annual route check, with one swipeable page per
 * evaluation model and a strip of pressable items above it that works as tabs.
 * PopulatePressableItems creates one item per model, and the same collection is passed to the page
 * adapter, so item index and page index line up. Pressing an item calls ChangePage, which moves
 * the pager and sets the view model's CurrentEvaluation. When a swipe settles, the matching item
 * is selected so the strip follows the pager. The send button is bound to the view model's
 * SendEvaluationCommand.
 */
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Views;
using AndroidX.ViewPager.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Extensions;
using Gardaria.Employee.Droid.Controls.Buttons;
using Gardaria.Employee.Droid.Controls.Pressables.Container;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Procedures.CabinAnnualRouteCheck;
using Gardaria.Employee.Droid.Fragments.Base;
using Gardaria.Employee.Forms.Contracts.Controls;
using Gardaria.Employee.Notify.MVVM.Extensions;
using Gardaria.Employee.Notify.MVVM.Models.CabinAnnualRouteCheckModels;
using Gardaria.Employee.Notify.MVVM.ViewModels.CabinAnnualRouteCheck;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.IModels.Pressables;
using Xamarin.Essentials;
using Platform = Xamarin.Essentials.Platform;

namespace Gardaria.Employee.Droid.Fragments.Procedures.CabinAnnualRouteCheck
{
    public class CabinAnnualRouteCheckEvaluationFragment : BaseFragment
    {
        private ViewPager _viewPager;
        private PressableScrollableCollection _pressableContainer;
        public new CabinAnnualRouteCheckEvaluationViewModel ViewModel => base.ViewModel as CabinAnnualRouteCheckEvaluationViewModel;
        public override View CreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View _ = inflater.Inflate(Resource.Layout.fragment_cabin_annual_route_check_evaluation, null);

            // The overlay's busy text is set to the send-evaluation message, so the overlay
            // appears while the evaluation is being sent.
            AddLoadingOverlay(true);
            LoadingOverlay.BusyText = AppResources.Report_Send_Evaluation;

            _pressableContainer = _?.FindViewById<PressableScrollableCollection>(Resource.Id.CabinAnnualRouteCheckPressableContainer);

            var sendEvaluationButton = _?.FindViewById<MaterialButton>(Resource.Id.CabinAnnualRouteCheckEvaluationSendButton);

            sendEvaluationButton.Text = AppResources.Send_Action_Literal;

            // PopulatePressableItems uses _pressableContainer to set its visibility, so the
            // container must be found first. ItemsSource must also be set before the adapter is
            // built below, because the adapter is given these items.
            _pressableContainer.ItemsSource = new MvvmCross.ViewModels.MvxObservableCollection<IPressable>(PopulatePressableItems());

            _viewPager = _?.FindViewById<ViewPager>(Resource.Id.CabinAnnualRouteCheckEvaluationViewPager);
            _viewPager.Adapter = new CabinAnualRouteCheckEvaluationPageAdapter((Platform.CurrentActivity as MvxFormsApplicationActivity)?.SupportFragmentManager, this, ViewModel.CabinAnnualRouteCheckModels, _pressableContainer.ItemsSource.Cast<IPressable>());
            // The handler is removed before it is added, so creating the view again never leaves
            // two subscriptions on the pager.
            _viewPager.PageScrollStateChanged -= OnPageScrollEnded;
            _viewPager.PageScrollStateChanged += OnPageScrollEnded;
            // Keeps up to three pages on each side of the current one alive, so their state
            // survives while the user moves between nearby crew members.
            _viewPager.OffscreenPageLimit = 3;

            var bindingSet = this.CreateBindingSet<CabinAnnualRouteCheckEvaluationFragment, CabinAnnualRouteCheckEvaluationViewModel>();
            bindingSet.Bind(sendEvaluationButton)
                .To(vm => vm.SendEvaluationCommand);
            bindingSet.Apply();

            return _;
        }

        /// <summary>
        /// The pager index and the model index are the same thing. For example, ChangePage(2) shows
        /// the third page and sets CurrentEvaluation to the third model.
        /// </summary>
        private void ChangePage(int page)
        {
            _viewPager.SetCurrentItem(page, true);
            ViewModel.CurrentEvaluation = ViewModel.CabinAnnualRouteCheckModels.ElementAt(page);
        }

        /// <summary>
        /// Selects the pressable item at the selected page's position. This relies on there being
        /// one item per page, in the same order.
        /// </summary>
        private void OnPageSelected(object sender, ViewPager.PageSelectedEventArgs e)
        {
            _pressableContainer.SelectedItem = _pressableContainer.ItemsSource.ElementAt(e.Position) as IPressable;
        }

        private void OnPageScrollEnded(object sender, ViewPager.PageScrollStateChangedEventArgs e)
        {
            var viewPager = sender as ViewPager;

            // The strip is only updated once scrolling reaches the idle state, so it does not
            // flicker through pages during a drag or a settle animation.
            if (e.State == ViewPager.ScrollStateIdle)
            {
                _pressableContainer.SelectedItem = _pressableContainer.ItemsSource.ElementAt(viewPager.CurrentItem) as IPressable;
            }
        }

        private IEnumerable<IPressable> PopulatePressableItems()
        {
            // The models are copied into a list, so the IndexOf calls captured by the commands
            // search a fixed snapshot.
            var evaluationModels = ViewModel.CabinAnnualRouteCheckModels.ToList();

            // With exactly one evaluation there is nothing to switch between, so the strip is
            // hidden. With two or more it is shown.
            _pressableContainer.Visibility = evaluationModels.Count() == 1 ? ViewStates.Gone : ViewStates.Visible;

            var model = evaluationModels.Select(e => new ColoredPressableItem()
            {
                Value = e.Crew.Id.Value.ToString(),
                Pressed = false,
                Command = new MvvmCross.Commands.MvxCommand(() =>
                {
                    // The index is looked up when the item is pressed. With three models, pressing
                    // the second item calls ChangePage(1). If two models compare equal, IndexOf
                    // returns the first one's index.
                    ChangePage(evaluationModels.IndexOf(e));
                })
            }).ToList();
            // The first item starts pressed, to match the pager's initial page 0.
            model.FirstOrDefault().Pressed = true;

            // CurrentEvaluation starts at the first model, so the view model has a current
            // evaluation before any item is pressed.
            ViewModel.CurrentEvaluation = ViewModel.CabinAnnualRouteCheckModels.FirstOrDefault();

            return model;
        }
    }
}
