using Android.Widget;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Views.Fragments;

namespace Gardaria.Employee.Droid.Fragments.AdditionalCrew
{
    /// <summary>
    /// Only holds view fields; it has no view creation of its own.
    /// </summary>
    public class AdditionalCrewManagementOldFragment : MvxFragment
    {
        private global::AndroidX.ConstraintLayout.Widget.ConstraintLayout _emptyListLayout;
        private TextView _emptyText;
        private MvxRecyclerView _oldRecyclerView;
    }
}
