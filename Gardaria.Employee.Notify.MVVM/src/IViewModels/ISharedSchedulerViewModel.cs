/*
 * Contract for a shared scheduler view model with asynchronous initialization.
 */
using System.Threading.Tasks;

namespace Gardaria.Employee.Notify.MVVM.IViewModels
{
    public interface ISharedSchedulerViewModel
    {
        Task Initialize();
    }
}
