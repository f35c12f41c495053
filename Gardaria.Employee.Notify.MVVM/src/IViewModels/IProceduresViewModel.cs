/*
 * Contract for a procedures view model with an asynchronous Initialize step.
 */
using System.Threading.Tasks;

namespace Gardaria.Employee.Notify.MVVM.IViewModels
{
    public interface IProceduresViewModel
    {
        Task Initialize();
    }
}
