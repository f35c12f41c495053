using System.Collections.Generic;
using System.Linq;
using AndroidX.Fragment.App;
using MvvmCross.Platforms.Android.Views;
using Gardaria.Employee.Droid.Fragments.Procedures.CabinAnnualRouteCheck;
using Gardaria.Employee.Notify.MVVM.Models.CabinAnnualRouteCheckModels;
using Gardaria.Employee.Services.IModels.Pressables;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Procedures.CabinAnnualRouteCheck
{
    /// <summary>
    /// One evaluation page per crew member being checked, in the order of the evaluations; page i
    /// goes with the crew chip i.
    /// </summary>
    public class CabinAnualRouteCheckEvaluationPageAdapter : FragmentStatePagerAdapter
    {
        private readonly List<CabinAnnualRouteCheckCrewEvaluationFragment> _fragments;

        /// <summary>
        /// Every page is built here, bound to its own evaluation; there must be a chip for every
        /// evaluation.
        /// </summary>
        public CabinAnualRouteCheckEvaluationPageAdapter(FragmentManager fm, IMvxFragmentView parentFragment, IEnumerable<CabinAnnualRouteCheckEvaluationModel> items, IEnumerable<IPressable> buttons) : base(fm)
        {
            var itemsList = items.ToList();
            var buttonsList = buttons.ToList();

            _fragments = itemsList.Select((item, index) =>
                new CabinAnnualRouteCheckCrewEvaluationFragment
                {
                    IsOnlyOneCrew = itemsList.Count == 1,
                    BindingContext = item.BindingContext,
                    DataContext = item,
                    ViewModel = item,
                    AssignedPressableButton = buttonsList[index]
                }).ToList();
        }

        public override int Count => _fragments.Count;

        public override Fragment GetItem(int position)
        {
            return _fragments[position];
        }
    }
}
