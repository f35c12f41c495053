using System.Threading.Tasks;

namespace Gardaria.Employee.Services.IServices
{
    /// <summary>
    /// Refresh scoped to the page currently shown.
    /// </summary>
    public interface IBackgroundUpdateService
    {
        /// <summary>
        /// Update that depends on the current page
        /// </summary>
        Task UpdateAsync();
    }
}
