/*
 * Navigation contract that opens a report, null by default, or returns to the main screen.
 */
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel;


namespace Gardaria.Employee.MVVM.IViewModels
{
    public interface IReportNavigator
    {
        Task NavigateAsync(Report newReport = null);

        Task GoToMain();
    }
}
