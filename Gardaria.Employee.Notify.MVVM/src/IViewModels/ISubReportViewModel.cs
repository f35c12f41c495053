/*
 * Contract for a view model that loads its subreports asynchronously.
 */
using System.Threading.Tasks;

namespace Gardaria.Employee.Notify.MVVM.IViewModels
{
    public interface ISubReportViewModel
    {
        Task LoadSubreportsAsync();
    }
}
