/*
 * Pages the tabs of a flight activity: general, flights and, when present, deferreds. Each
 * fragment is created once in the constructor and shares the parent fragment's binding context,
 * data context and view model. The page count comes from the parent's PressableContainer items.
 * The deferreds fragment is built only when that container holds exactly three items, so a third
 * page exists only in that case.
 */
using System;
using System.Linq;
using AndroidX.Fragment.App;
using MvvmCross.Binding.Extensions;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views;
using Gardaria.Employee.Droid.Fragments.Calendar.Activities.Flight;
using WelsaLin.Domain.Calendar.ValueObject.Activities;
using Gardaria.Employee.Droid.Converters;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Calendar.Activities.Flight
{
	public class FlightActivityPageAdapter : FragmentStatePagerAdapter
	{
		public override int Count => _parent.PressableContainer.ItemsSource.Count();

		private readonly FlightActivityFragment _parent;
		private readonly FlightActivityGeneralFragment _generalFragment;
		private readonly FlightActivityFlightsFragment _flightsFragment;
		private readonly FlightActivityDeferredsFragment _deferredsFragment;

		public FlightActivityPageAdapter(FragmentManager fm, IMvxFragmentView parentFragment) : base(fm)
		{
			_generalFragment = new FlightActivityGeneralFragment();
            _generalFragment.BindingContext = parentFragment.BindingContext;
            _generalFragment.DataContext = parentFragment.DataContext;
            _generalFragment.ViewModel = parentFragment.ViewModel;

			_flightsFragment = new FlightActivityFlightsFragment();
			_flightsFragment.BindingContext = parentFragment.BindingContext;
			_flightsFragment.DataContext = parentFragment.DataContext;
			_flightsFragment.ViewModel = parentFragment.ViewModel;

			_parent = parentFragment as FlightActivityFragment;
			// With two container items the constructor stops here and the deferreds fragment stays
			// null. If the parent fragment is not a FlightActivityFragment, the null-conditional
			// yields null, which is not 3, so it stops as well.
			if ((_parent?.PressableContainer.ItemsSource.Count()) != 3)
				return;

			_deferredsFragment = new FlightActivityDeferredsFragment();
			_deferredsFragment.BindingContext = parentFragment.BindingContext;
			_deferredsFragment.DataContext = parentFragment.DataContext;
			_deferredsFragment.ViewModel = parentFragment.ViewModel;
		}

		public override Fragment GetItem(int position)
		{
			switch (position)
			{
				case 0:
				return _generalFragment;
				case 1:
				return _flightsFragment;
				case 2:
				return _deferredsFragment;
				default:
				return null;
			}
		}
	}
}
