/*
 * Declares two asynchronous logout calls: a normal one and a forced one.
 */
using System.Threading.Tasks;

namespace Gardaria.Employee.Services.IServices
{
    public interface ILogoutService
    {
        Task DoLogoutAsync();
        Task ForceLogoutAsync();
    }
}
