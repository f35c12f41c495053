/*
 * Builds the crew tab of a ground training activity. It inflates fragment_activity_crew through
 * the base class and feeds the inherited CrewAdapter from GroundTrainingActivityViewModel.
 */
using Android.OS;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using Gardaria.Employee.Droid.Fragments.Calendar.Activities.Base;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.Activities;

namespace Gardaria.Employee.Droid.Fragments.Calendar.Activities.Ground
{
    public class GroundTrainingActivityCrewsFragment : ActivityCrewBaseFragment<GroundTrainingActivityViewModel>
    {
        protected override View CreateCrewView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = CreateView(inflater, container, savedInstanceState, Resource.Layout.fragment_activity_crew);

            var set = this.CreateBindingSet<GroundTrainingActivityCrewsFragment, GroundTrainingActivityViewModel>();

            // The adapter's OriginalSource follows CrewGroundDetails; unlike the simulator crew
            // tab, no IsInstructor value is bound here.
            set.Bind(CrewAdapter).For(v => v.OriginalSource).To(vm => vm.CrewGroundDetails);
            set.Apply();

            return view;
        }
    }
}
