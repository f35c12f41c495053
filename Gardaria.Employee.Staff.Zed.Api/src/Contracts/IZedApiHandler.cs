/*
 * Contract for getting the Zed agreements URL with a user's token.
 */
using System.Threading.Tasks;

namespace Gardaria.Employee.Staff.Zed.Api.Contracts
{
    public interface IZedApiHandler
    {
        Task<string> GetZedAgreementsUrl(string userToken);
    }
}
