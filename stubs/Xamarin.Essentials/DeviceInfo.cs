// Stand-in for Xamarin.Essentials: DeviceInfo and DevicePlatform. The stand-in takes the part of
// the Android build of Essentials (the app's one head), so the platform is Android; the version
// and model are this machine's.
using System;

namespace Xamarin.Essentials
{
    public static class DeviceInfo
    {
        public static DevicePlatform Platform => DevicePlatform.Android;

        /// <summary>
        /// The operating system's version.
        /// </summary>
        public static Version Version => Environment.OSVersion.Version;

        /// <summary>
        /// This machine's name, as the device model.
        /// </summary>
        public static string Model => Environment.MachineName;
    }

    /// <summary>
    /// A platform, compared by name.
    /// </summary>
    public readonly struct DevicePlatform : IEquatable<DevicePlatform>
    {
        private readonly string _name;

        private DevicePlatform(string name)
        {
            _name = name;
        }

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");

        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");

        public bool Equals(DevicePlatform other) => string.Equals(_name, other._name, StringComparison.Ordinal);

        public override bool Equals(object obj) => obj is DevicePlatform other && Equals(other);

        public override int GetHashCode() => _name == null ? 0 : _name.GetHashCode();

        public override string ToString() => _name ?? string.Empty;

        public static bool operator ==(DevicePlatform left, DevicePlatform right) => left.Equals(right);

        public static bool operator !=(DevicePlatform left, DevicePlatform right) => !left.Equals(right);
    }
}
