using MvvmCross.ViewModels;

namespace Gardaria.Employee.Notify.MVVM.IViewModels
{
    /// <summary>
    /// Crew area tab host (calendar, procedures, shared schedule, flights and more options);
    /// resolved by the start-up view model resolver.
    /// </summary>
    public interface ITabsViewModel : IMvxViewModel
    {
    }
}
