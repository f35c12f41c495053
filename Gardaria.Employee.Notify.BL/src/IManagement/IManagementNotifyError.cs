/*
 * Declares sending errors with a screen name, a user description and a database path.
 */
using System.Threading.Tasks;

namespace Gardaria.Employee.Notify.BL.IManagement
{
    public interface IManagementNotifyError
    {
        Task SendErrorsAsync(string screen, string userDesc, string dbPath);
    }
}
