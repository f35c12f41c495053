using Android.Widget;
using Gardaria.Employee.Droid.Fragments.Base;
using MvvmCross.DroidX;
using Gardaria.Employee.Droid.Controls;
using MvvmCross.DroidX.RecyclerView;

namespace Gardaria.Employee.Droid.Fragments.AdditionalCrew
{
	/// <summary>
	/// Only declares view fields for the empty state, refresh, list and new request button; nothing
	/// here assigns them.
	/// </summary>
	public class AdditionalCrewListFragment : BaseFragment
	{
		private LinearLayout _imageEmpty;
		private TextView _textViewDescription;
		private TextView _textViewDescriptionBold;
		private MvxSwipeRefreshLayout _refreshLayout;
		private MvxRecyclerView _reservationsRecyclerView;
		private SvgImageButton _newCrewExtraButton;
	}
}
