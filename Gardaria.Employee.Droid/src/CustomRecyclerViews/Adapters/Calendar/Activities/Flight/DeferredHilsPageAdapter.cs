/*
 * Pages the HIL tabs of a deferred item, picking the HIL 1 and HIL 2 fragments by the view model's
 * CanSeeHil1 and CanSeeHil2 flags. The constructor builds each allowed fragment once, sharing the
 * parent fragment's binding context, data context and view model, and GetItem hands out those same
 * instances. The page count follows the parent's PressableContainer items, not the flags.
 */
using System.Linq;
using AndroidX.Fragment.App;
using MvvmCross.Binding.Extensions;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views;
using Gardaria.Employee.Droid.Fragments.Calendar.Activities.Flight;
using WelsaLin.Domain.Calendar.ValueObject.Deferreds;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Calendar.Activities.Flight
{
	public class DeferredHilsPageAdapter : FragmentStatePagerAdapter
	{
		public override int Count => _parent.PressableContainer.ItemsSource.Count();

		private readonly DeferredHilsFragment _parent;
		private readonly DeferredHil1Fragment _hil1Fragment;
		private readonly DeferredHil2Fragment _hil2Fragment;

		public DeferredHilsPageAdapter(FragmentManager fm, IMvxFragmentView parentFragment) : base(fm)
		{
			_parent = parentFragment as DeferredHilsFragment;
			
			if (_parent.ViewModel.CanSeeHil1)
			{
				_hil1Fragment = new DeferredHil1Fragment()
                {
                    BindingContext = parentFragment.BindingContext,
                    DataContext = parentFragment.DataContext,
                    ViewModel = parentFragment.ViewModel
                };
			}

			if (_parent.ViewModel.CanSeeHil2)
			{
				_hil2Fragment = new DeferredHil2Fragment()
				{
					BindingContext = parentFragment.BindingContext,
					DataContext = parentFragment.DataContext,
					ViewModel = parentFragment.ViewModel
				};
			}
		}

		public override Fragment GetItem(int position)
		{
			switch (position)
			{
				// Position 0 shows HIL 1 when it is visible and HIL 2 otherwise, so a user who can
				// see only HIL 2 gets it as the first page; with neither flag set, the switch
				// falls through to null.
				case 0:
				{
					if (_parent.ViewModel.CanSeeHil1)
						return _hil1Fragment;
					if (_parent.ViewModel.CanSeeHil2)
						return _hil2Fragment;
					break;
				}
				case 1:
				{
					return _hil2Fragment;
				}
			}

			return null;
		}
	}
}
