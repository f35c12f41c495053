/*
 * Contract for a flights view model with an asynchronous Initialize step.
 */
using System.Threading.Tasks;

namespace Gardaria.Employee.Notify.MVVM.IViewModels
{
    public interface IFlightsViewModel
    {
        Task Initialize();
    }
}
