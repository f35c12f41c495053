/*
 * Contract for a calendar view model with an asynchronous Initialize step.
 */
using System.Threading.Tasks;

namespace Gardaria.Employee.Notify.MVVM.IViewModels.Calendar
{
    public interface ICalendarViewModel
    {
        Task Initialize();
    }
}
