/*
 * Builds the simulator crew tab. It inflates fragment_activity_crew through the base class and
 * binds the inherited CrewAdapter to SimulatorActivityViewModel.
 */
using Android.OS;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using Gardaria.Employee.Droid.Fragments.Calendar.Activities.Base;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.Activities;

namespace Gardaria.Employee.Droid.Fragments.Calendar.Activities.Simulator
{
    public class SimulatorActivityCrewFragment : ActivityCrewBaseFragment<SimulatorActivityViewModel>
    {
        protected override View CreateCrewView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = CreateView(inflater, container, savedInstanceState, Resource.Layout.fragment_activity_crew);

            var set = this.CreateBindingSet<SimulatorActivityCrewFragment, SimulatorActivityViewModel>();

            // The adapter gets its crew rows from CrewSimulatorDetails and, unlike the ground crew
            // tab, also receives the view model's IsInstructor value.
            set.Bind(CrewAdapter).For(v => v.OriginalSource).To(vm => vm.CrewSimulatorDetails);
            set.Bind(CrewAdapter).For(v => v.IsInstructor).To(vm => vm.IsInstructor);
            set.Apply();

            return view;
        }
    }
}
