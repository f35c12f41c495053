/*
 * Declares getting, refreshing and removing the current authentication. The refresh takes an
 * optional login string that defaults to null.
 */
using System.Threading.Tasks;
using Gardaria.Employee.Services.Models;

namespace Gardaria.Employee.Services.IServices
{
    public interface IAzureAuthService
    {
        Task<Models.Authentication> RefreshOrGetAuthentication(string withLogin = null);
        Models.Authentication GetAuthentication();
        Task RemoveCurrentToken();
    }
}
