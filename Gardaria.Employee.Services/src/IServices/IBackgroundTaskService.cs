using System.Threading.Tasks;

namespace Gardaria.Employee.Services.IServices
{
    /// <summary>
    /// Full sync, as opposed to the page-specific IBackgroundUpdateService.
    /// </summary>
    public interface IBackgroundTaskService
    {
        /// <summary>
        /// Full update from service
        /// </summary>
        Task Sincronize();
    }
}
