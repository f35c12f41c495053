/*
 * Pages the two tabs of a ground training activity, its general details and its crew. Both
 * fragments are created once with the adapter and take the parent fragment's binding context, data
 * context and view model, so both tabs bind the same view model. GetItem returns the stored
 * instances: position 0 is the details tab, 1 the crew tab, and any other position gives null.
 */
using AndroidX.Fragment.App;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views;
using Gardaria.Employee.Droid.Converters;
using Gardaria.Employee.Droid.Fragments.Calendar.Activities.Ground;
using WelsaLin.Domain.Calendar.ValueObject.Activities;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Calendar.Activities.Ground
{
    public class GroundActivityPageAdapter : FragmentStatePagerAdapter
    {
        /// <summary>
        /// Must stay in step with the cases in GetItem.
        /// </summary>
        public override int Count => 2;

        private readonly GroundTrainingActivityGeneralFragment _detailFragment = new GroundTrainingActivityGeneralFragment();
        private readonly GroundTrainingActivityCrewsFragment _crewFragment = new GroundTrainingActivityCrewsFragment();

        public GroundActivityPageAdapter(FragmentManager fm, IMvxFragmentView parentFragment) : base(fm)
        {
            _detailFragment.BindingContext = parentFragment.BindingContext;
            _detailFragment.DataContext = parentFragment.DataContext;
            _detailFragment.ViewModel = parentFragment.ViewModel;

            _crewFragment.BindingContext = parentFragment.BindingContext;
            _crewFragment.DataContext = parentFragment.DataContext;
            _crewFragment.ViewModel = parentFragment.ViewModel;
        }

        public override Fragment GetItem(int position)
        {
            switch (position)
            {
                case 0:
                    return _detailFragment;
                case 1:
                    return _crewFragment;
                default:
                    return null;
            }
        }
    }
}
