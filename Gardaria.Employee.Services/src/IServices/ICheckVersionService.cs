/*
 * Declares one asynchronous version check that yields a boolean result.
 */
using System.Threading.Tasks;

namespace Gardaria.Employee.Services.IServices
{
    public interface ICheckVersionService
    {
        Task<bool> CheckVersionAsync();
    }
}
