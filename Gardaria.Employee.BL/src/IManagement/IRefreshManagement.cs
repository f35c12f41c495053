/*
 * Contract for one asynchronous refresh operation with no result.
 */
using System.Threading.Tasks;

namespace Gardaria.Employee.BL.IManagement
{
    public interface IRefreshManagement
    {
        Task RefreshAsync();
    }
}
