/*
 * Declares a synchronous connectivity check, asynchronous reachability checks for the notify API
 * and for a given URL, adding and removing change callbacks, and FakeNoConnection.
 */
using System;
using System.Threading.Tasks;

namespace Gardaria.Employee.Services.IServices
{
    public interface IConnectionService
    {
        void AddOnConnectionChanged(Action onConnectivityChanged);
        void RemoveOnConnectionChanged(Action onConnectivityChanged);
        bool IsConnected();
        Task<bool> IsApiNotifyVisible();
        Task<bool> IsServerVisible(string url);
        void FakeNoConnection();
    }
}
