/*
 * Pages the two tabs of a simulator activity, its general details and its crew. Both fragments
 * exist from construction and get the parent fragment's binding context, data context and view
 * model, so both tabs bind the same view model. GetItem returns them for positions 0 and 1, and
 * null otherwise.
 */
using AndroidX.Fragment.App;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views;
using Gardaria.Employee.Droid.Converters;
using Gardaria.Employee.Droid.Fragments.Calendar.Activities.Simulator;
using WelsaLin.Domain.Calendar.ValueObject.Activities;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Calendar.Activities.Simulator
{
	public class SimulatorActivityPageAdapter : FragmentStatePagerAdapter
    {
        /// <summary>
        /// Fixed at two pages to match the cases in GetItem.
        /// </summary>
        public override int Count => 2;

        private readonly SimulatorActivityGeneralFragment _detailFragment = new SimulatorActivityGeneralFragment();
        private readonly SimulatorActivityCrewFragment _crewFragment = new SimulatorActivityCrewFragment();

        public SimulatorActivityPageAdapter(FragmentManager fm, IMvxFragmentView parentFragment) : base(fm)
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
