/*
 * Exposes the OS version, app version and operating system as read-only strings.
 */
using System;

namespace Gardaria.Employee.Services.IServices
{
    public interface IDeviceInfoService
    {
        string OsVersion { get; }

        string AppVersion { get; }

        string OperatingSystem { get; }

    }
}
