/*
 * Contract for a scheduler view model, with async initialization and a refresh that returns a bool
 * outcome.
 */
using System.Threading.Tasks;

namespace Gardaria.Employee.Notify.MVVM.IViewModels
{
    public interface ISchedulerViewModel
    {
        Task<bool> DoRefreshAsync();
        Task Initialize();
    }
}
