/*
 * Shows the evaluations of a cabin crew improvement check as pages of a ViewPager, with a row of
 * pressable items that has one item per evaluated crew member, and sends the result through
 * SendEvaluationCommand. PopulatePressableItems builds the items from the view model's models,
 * presses the first one and makes the first model current. Each item's command calls ChangePage,
 * which moves the pager and updates CurrentEvaluation. When a swipe settles, OnPageScrollEnded
 * selects the item for the pager's current page. Both directions rely on the items and the models
 * sharing the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Extensions;
using MvvmCross.Forms.Platforms.Android.Views;
using MvvmCross.ViewModels;
using Gardaria.Employee.Droid.Controls.Pressables.Container;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Procedures.CabinCrewImprovementCheck;
using Gardaria.Employee.Droid.Fragments.Base;
using Gardaria.Employee.Forms.Contracts.Controls;
using Gardaria.Employee.Notify.MVVM.ViewModels.CabinCrewImprovementCheck;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.IModels.Pressables;
using Xamarin.Essentials;

namespace Gardaria.Employee.Droid.Fragments.Procedures.CabinCrewImprovementCheck
{
    public class CabinCrewImprovementCheckEvaluationFragment : BaseFragment
    {
        ViewPager _viewPager;
        PressableScrollableCollection _pressableContainer;
        /// <summary>
        /// Hides the base property with a typed view; it is null if the base view model is of
        /// another type.
        /// </summary>
        public CabinCrewImprovementCheckEvaluationViewModel ViewModel => base.ViewModel as CabinCrewImprovementCheckEvaluationViewModel;

        public override View CreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_procedure_evaluation, null);

            // Loading
            this.AddLoadingOverlay(true);
            this.LoadingOverlay.BusyText = AppResources.Report_Send_Evaluation; 

            _pressableContainer = view?.FindViewById<PressableScrollableCollection>(Resource.Id.pressableContainer);
            var confirmButton = view?.FindViewById<Google.Android.Material.Button.MaterialButton>(Resource.Id.buttonAccept);
            confirmButton.Text = AppResources.Send_Action_Literal;
            // Must run before the pager adapter is built, because the adapter receives these
            // items, and PopulatePressableItems also sets the container's visibility and the first
            // CurrentEvaluation.
            _pressableContainer.ItemsSource = new MvxObservableCollection<IPressable>(PopulatePressableItems());

            _viewPager = view?.FindViewById<ViewPager>(Resource.Id.viewPagerProcedureSubPages);
            // If the current activity is not an MvxFormsApplicationActivity, the cast yields null
            // and the adapter gets a null fragment manager.
            _viewPager.Adapter = new CabinCrewImprovementCheckEvaluationPageAdapter((Xamarin.Essentials.Platform.CurrentActivity as MvxFormsApplicationActivity)?.SupportFragmentManager, this, ViewModel.CabinCrewImprovementCheckModels, _pressableContainer.ItemsSource.Cast<IPressable>());
            // Unsubscribing first keeps a single subscription if CreateView runs again on the same
            // fragment instance, since the handler is the same instance method.
            _viewPager.PageScrollStateChanged -= OnPageScrollEnded;
            _viewPager.PageScrollStateChanged += OnPageScrollEnded;
            // Keeps up to three pages alive on each side of the current one, so with four
            // evaluations every page stays created.
            _viewPager.OffscreenPageLimit = 3;

            var set = this.CreateBindingSet<CabinCrewImprovementCheckEvaluationFragment, CabinCrewImprovementCheckEvaluationViewModel>();
            set.Bind(confirmButton).To(vm => vm.SendEvaluationCommand);

            set.Apply();

            return view;
        }

        void ChangePage(int page)
        {
            _viewPager.SetCurrentItem(page, true);
            // The page index is also an index into the models, so the matching model becomes the
            // current evaluation.
            ViewModel.CurrentEvaluation = ViewModel.CabinCrewImprovementCheckModels.ElementAt(page);
        }

        void OnPageSelected(object sender, ViewPager.PageSelectedEventArgs e)
        {
            _pressableContainer.SelectedItem = _pressableContainer.ItemsSource.ElementAt(e.Position) as IPressable;
        }

        void OnPageScrollEnded(object sender, ViewPager.PageScrollStateChangedEventArgs e)
        {
            var viewPager = sender as ViewPager;
            // Acting only on the idle state skips the dragging and settling states, so the
            // selection changes once, after the swipe ends.
            if (e.State == ViewPager.ScrollStateIdle)
            {
                _pressableContainer.SelectedItem = _pressableContainer.ItemsSource.ElementAt(viewPager.CurrentItem) as IPressable;
            }
        }

        IEnumerable<IPressable> PopulatePressableItems()
        {
            var list = ViewModel.CabinCrewImprovementCheckModels.ToList();
            // With a single evaluation there is nothing to switch between, so the row is hidden
            // and Gone frees its space.
            _pressableContainer.Visibility = list.Count() == 1 ? ViewStates.Gone : ViewStates.Visible;

            var result = list.Select(e => new ColoredPressableItem
            {
                Value = e.Crew.Id.Value.ToString(),
                Pressed = false,
                Command = new MvvmCross.Commands.MvxCommand(() => ChangePage(list.IndexOf(e)))
            }).ToList();
            // The pager opens on page 0, so the first item starts pressed to match it.
            result.FirstOrDefault().Pressed = true;

            ViewModel.CurrentEvaluation = ViewModel.CabinCrewImprovementCheckModels.FirstOrDefault();

            return result;
        }
    }
}
