/*
 * Declares opening a URL together with a checksum file name, returning a bool.
 */
using System.Threading.Tasks;

namespace Gardaria.Employee.Services.IServices
{
    public interface IExternalBrowserService
    {
        Task<bool> OpenUrl(string url, string checkSumFile);
    }
}
