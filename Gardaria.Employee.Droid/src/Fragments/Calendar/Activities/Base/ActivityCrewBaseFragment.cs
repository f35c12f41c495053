/*
 * Abstract base fragment that hands view creation to a subclass hook and provides a helper that
 * inflates a layout holding a sectioned crew list. CreateView is sealed and only forwards to
 * CreateCrewView. The protected four-argument overload inflates the given layout id, builds the
 * adapter and its section decorator, attaches both to the recycler view, and keeps the adapter in
 * CrewAdapter so subclasses can bind it.
 */
using Android.OS;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Calendar.Activities;
using Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.Base;
using Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.Calendar.Activities;
using Gardaria.Employee.Droid.Fragments.Base;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.Activities.Base;

namespace Gardaria.Employee.Droid.Fragments.Calendar.Activities.Base
{
  public abstract class ActivityCrewBaseFragment<TViewModel> : BaseFragment where TViewModel : CalendarActivityViewModel
  {
    /// <summary>
    /// Assigned by the four-argument CreateView and replaced with a new instance each time that
    /// overload runs.
    /// </summary>
    protected CrewAdapter CrewAdapter;

    protected abstract View CreateCrewView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState);

    /// <summary>
    /// Sealed so subclasses cannot bypass CreateCrewView.
    /// </summary>
    public sealed override View CreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
      return CreateCrewView(inflater, container, savedInstanceState);
    }

    protected View CreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState, int viewId)
    {
      View view = inflater.Inflate(viewId, null);

      // One SectionCallback instance is shared by the decorator and the adapter, and the adapter
      // also receives the decorator itself, so both work from the same section state.
      SectionCallback<string> sectionCallback = new SectionCallback<string>();
      ActivityCrewKeySectionItemDecorator itemDecoration = new ActivityCrewKeySectionItemDecorator(sectionCallback);
      CrewAdapter = new CrewAdapter(sectionCallback, itemDecoration);
      MvxRecyclerView recyclerView = view?.FindViewById<MvxRecyclerView>(Resource.Id.fragment_activity_crew_recyclerview);

      recyclerView?.AddItemDecoration(itemDecoration);
      recyclerView.Adapter = CrewAdapter;

      MvxFluentBindingDescriptionSet<ActivityCrewBaseFragment<TViewModel>, CalendarActivityViewModel> set = this.CreateBindingSet<ActivityCrewBaseFragment<TViewModel>, CalendarActivityViewModel>();

      set.Apply();

      return view;
    }

  }
}
