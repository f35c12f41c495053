/*
 * Pages two tabs of a flight activity's deferred items, HIL 1 and HIL 2. Both fragments are
 * created with the adapter and take the parent fragment's binding context, data context and view
 * model, so both tabs bind to the same view model. GetItem returns these instances, and null past
 * position 1.
 */
using AndroidX.Fragment.App;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views;
using WelsaLin.Domain.Calendar.ValueObject.Activities;
using Gardaria.Employee.Droid.Converters;
using Gardaria.Employee.Droid.Fragments.Calendar.Activities.Flight;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Calendar.Activities.Flight
{
	public class FlightActivityDeferredsAdapter : FragmentStatePagerAdapter
	{
		/// <summary>
		/// Fixed at two pages, matching the two cases in GetItem.
		/// </summary>
		public override int Count => 2;

        private readonly DeferredHil1Fragment _hil1Fragment = new DeferredHil1Fragment();
        private readonly DeferredHil2Fragment _hil2Fragment = new DeferredHil2Fragment();

		public FlightActivityDeferredsAdapter(FragmentManager fm, IMvxFragmentView parentFragment) : base(fm)
		{
            _hil1Fragment.BindingContext = parentFragment.BindingContext;
            _hil1Fragment.DataContext = parentFragment.DataContext;
            _hil1Fragment.ViewModel = parentFragment.ViewModel;

			_hil2Fragment.BindingContext = parentFragment.BindingContext;
			_hil2Fragment.DataContext = parentFragment.DataContext;
			_hil2Fragment.ViewModel = parentFragment.ViewModel;
		}

		public override Fragment GetItem(int position)
		{
			switch (position)
			{
				case 0:
				return _hil1Fragment;
				case 1:
				return _hil2Fragment;
				default:
				return null;
			}
		}
	}
}
