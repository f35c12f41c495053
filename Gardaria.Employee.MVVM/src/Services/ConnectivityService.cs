/*
 * Reports whether the device has internet access and notifies registered callbacks when that
 * changes. A platform connectivity change starts a one-shot one-second timer, after which each
 * registered action is queued on the thread pool. FakeNoConnection toggles a flag that forces
 * IsConnected to false and notifies callbacks at once, without the delay. Server visibility checks
 * resolve to the IsConnected answer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using Gardaria.Employee.Notify.Api;
using Gardaria.Employee.Notify.Api.Contracts;
using Gardaria.Employee.Services.IServices;
using Xamarin.Essentials;
using Xamarin.Forms;
using NetworkAccess = Xamarin.Essentials.NetworkAccess;

namespace Gardaria.Employee.MVVM.Services
{
    public class ConnectivityService : IConnectionService
    {
        private readonly Gardaria.Employee.Notify.Api.Contracts.INotifyApiHandler _notifyApiHandler;
        private readonly List<Action> _connectionChangedActions = Enumerable.Empty<Action>().ToList();
        private readonly object _lock;
        private readonly object _fakeLock;
        private bool _fakeNoConnection;

        public ConnectivityService()
        {
            _lock = new object();
            _fakeLock = new object();
            _notifyApiHandler = Mvx.IoCProvider.Resolve<Gardaria.Employee.Notify.Api.Contracts.INotifyApiHandler>();

            Connectivity.ConnectivityChanged += (s, e) => FireActionAt(1);
        }

        public void AddOnConnectionChanged(Action onConnectivityChanged)
        {
            // Duplicates are judged by delegate equality and ignored, so adding the same method on
            // the same target twice registers it once.
            lock (_lock)
                if (!_connectionChangedActions.Contains(onConnectivityChanged))
                    _connectionChangedActions.Add(onConnectivityChanged);
        }

        public void RemoveOnConnectionChanged(Action onConnectivityChanged)
        {
            lock (_lock)
                if (_connectionChangedActions.Contains(onConnectivityChanged))
                    _connectionChangedActions.Remove(onConnectivityChanged);
        }

        public bool IsConnected()
        {
            if (_fakeNoConnection)
                return false;

            // Only NetworkAccess.Internet counts; local or constrained access reports false.
            return Connectivity.NetworkAccess == NetworkAccess.Internet;
        }

        public async Task<bool> IsApiNotifyVisible()
        {
            // The endpoint is read only when the handler is the concrete NotifyApiHandler;
            // otherwise null is passed.
            return await IsServerVisible((_notifyApiHandler as NotifyApiHandler)?.Conf.ApiSolbenexNotifyEndPoint);
        }

        public async Task<bool> IsServerVisible(string url)
        {
            return await Task.FromResult(IsConnected());
        }

        private void FireActionAt(int seconds)
        {
            Device.StartTimer(TimeSpan.FromSeconds(seconds), () =>
            {
                // Task.Run only queues each action, so the lock guards enumeration of the list,
                // not the callbacks themselves, which run after it is released.
                lock (_lock)
                    foreach (var action in _connectionChangedActions)
                        Task.Run(action);

                // Returning false stops the timer after one firing.
                return false;
            });
        }

        public void FakeNoConnection()
        {
            _fakeNoConnection = !_fakeNoConnection;

            lock (_fakeLock)
                foreach (var action in _connectionChangedActions)
                    Task.Run(action);
        }
    }
}
