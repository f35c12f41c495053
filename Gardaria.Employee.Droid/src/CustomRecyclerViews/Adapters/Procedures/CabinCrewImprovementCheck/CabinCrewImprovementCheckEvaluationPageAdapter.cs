using System.Collections.Generic;
using System.Linq;

using AndroidX.Fragment.App;

using MvvmCross.Platforms.Android.Views;
using Gardaria.Employee.Droid.Fragments.Procedures.CabinCrewImprovementCheck;
using Gardaria.Employee.Notify.MVVM.Models.CabinCrewImprovementCheckModels;
using Gardaria.Employee.Services.IModels.Pressables;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Procedures.CabinCrewImprovementCheck
{
    /// <summary>
    ///     The Cabin Crew Improvement Check evaluation page adapter.
    /// </summary>
    public class CabinCrewImprovementCheckEvaluationPageAdapter : FragmentStatePagerAdapter
    {
        #region Fields

        /// <summary>
        ///     The collection of fragments.
        /// </summary>
        public IEnumerable<CabinCrewImprovementCheckCrewEvaluationFragment> _fragments;

        #endregion

        #region Constructors

        /// <summary>
        ///     Constructor.
        /// </summary>
        /// <param name="fm">The pager fragment manager instance.</param>
        /// <param name="parentFragment">The parent fragment.</param>
        /// <param name="items">The collection of crews.</param>
        /// <param name="buttons">The collection of crew pressable buttons.</param>
        public CabinCrewImprovementCheckEvaluationPageAdapter(FragmentManager fm, IMvxFragmentView parentFragment, IEnumerable<CabinCrewImprovementCheckEvaluationModel> items, IEnumerable<IPressable> buttons) : base(fm)
        {
            // The list is built once, so the indexing below does not enumerate the source again.
            var itemsList = items.ToList();
            // Fragments are built up front in source order, and each takes the button at the same
            // index; there must be at least as many buttons as items.
            _fragments = itemsList.Select(item =>
                 new CabinCrewImprovementCheckCrewEvaluationFragment
                 {
                     IsOnlyOneCrew = itemsList.Count() == 1,
                     BindingContext = item.BindingContext,
                     DataContext = item,
                     ViewModel = item,
                     AssignedPressableButton = buttons.ElementAt(itemsList.IndexOf(item))
                 }).ToList();
        }

        #endregion

        #region Properties

        /// <inheritdoc />
        public override int Count => _fragments.Count();

        #endregion

        #region Methods

        /// <inheritdoc />
        public override Fragment GetItem(int position)
        {
            // Position maps straight into the list built in the constructor; the pager asks only
            // within Count.
            return _fragments.ElementAt(position);
        }

        #endregion
    }
}
