// Stand-in for Xamarin.Essentials: Connectivity, reporting this machine's network from
// System.Net.NetworkInformation.
using System;
using System.Linq;
using System.Net.NetworkInformation;

namespace Xamarin.Essentials
{
    public static class Connectivity
    {
        private static readonly object _lock = new object();
        private static EventHandler<ConnectivityChangedEventArgs> _connectivityChanged;
        private static NetworkAccess _lastAccess;

        /// <summary>
        /// Internet when an interface other than loopback or a tunnel is up and has a gateway,
        /// Local when such an interface is up without one, else None.
        /// </summary>
        public static NetworkAccess NetworkAccess
        {
            get
            {
                var access = NetworkAccess.None;
                foreach (var network in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (network.OperationalStatus != OperationalStatus.Up
                        || network.NetworkInterfaceType == NetworkInterfaceType.Loopback
                        || network.NetworkInterfaceType == NetworkInterfaceType.Tunnel)
                        continue;

                    // Internet access is judged only by a non-loopback, non-tunnel interface that
                    // is up and has a gateway, not by the platform connectivity checks
                    // Xamarin.Essentials runs on a device.
                    if (network.GetIPProperties().GatewayAddresses.Any())
                        return NetworkAccess.Internet;

                    access = NetworkAccess.Local;
                }

                return access;
            }
        }

        /// <summary>
        /// Raised when the network access changes; the machine's network is watched while
        /// anyone listens.
        /// </summary>
        public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged
        {
            add
            {
                lock (_lock)
                {
                    if (_connectivityChanged == null)
                    {
                        _lastAccess = NetworkAccess;
                        NetworkChange.NetworkAddressChanged += OnNetworkChanged;
                        NetworkChange.NetworkAvailabilityChanged += OnNetworkChanged;
                    }

                    _connectivityChanged += value;
                }
            }
            remove
            {
                lock (_lock)
                {
                    _connectivityChanged -= value;
                    if (_connectivityChanged == null)
                    {
                        NetworkChange.NetworkAddressChanged -= OnNetworkChanged;
                        NetworkChange.NetworkAvailabilityChanged -= OnNetworkChanged;
                    }
                }
            }
        }

        private static void OnNetworkChanged(object sender, EventArgs e)
        {
            EventHandler<ConnectivityChangedEventArgs> handlers;
            NetworkAccess access;
            lock (_lock)
            {
                access = NetworkAccess;
                if (access == _lastAccess)
                    return;

                _lastAccess = access;
                handlers = _connectivityChanged;
            }

            handlers?.Invoke(null, new ConnectivityChangedEventArgs(access));
        }
    }

    /// <summary>
    /// This enum has no ConstrainedInternet member, which Xamarin.Essentials defines with the value
    /// 3, so that state is never reported here.
    /// </summary>
    public enum NetworkAccess
    {
        Unknown = 0,
        None = 1,
        Local = 2,
        Internet = 4
    }

    public class ConnectivityChangedEventArgs : EventArgs
    {
        public ConnectivityChangedEventArgs(NetworkAccess access)
        {
            NetworkAccess = access;
        }

        public NetworkAccess NetworkAccess { get; }
    }
}
