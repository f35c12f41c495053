/*
 * Exposes device facts as strings: OS version and model joined by a semicolon, the running app
 * version, and the Xamarin.Forms runtime platform name.
 */
using System;
using Gardaria.Employee.Services.IServices;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Gardaria.Employee.MVVM.Services
{
    public class DeviceInfoService : IDeviceInfoService
    {
        public string OsVersion => $"{DeviceInfo.Version};{DeviceInfo.Model}";

        public string AppVersion => VersionTracking.CurrentVersion;

        public string OperatingSystem => Device.RuntimePlatform;
    }
}
