/*
 * Contract for a more-options tab view model with asynchronous initialization.
 */
using System.Threading.Tasks;

namespace Gardaria.Employee.Notify.MVVM.IViewModels
{
    public interface IMoreOptionsTabViewModel
    {
        Task Initialize();
    }
}
