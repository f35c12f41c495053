/*
 * Builds the app's Settings object in one of two ways. The first overload takes a set of string
 * values with an optional id and timestamp, and from them sets only the last-update time. The
 * second copies a settings response DTO: its supervisor category and one platform record each for
 * Android and iOS. Both overloads return a new Settings instance, and neither one reads or changes
 * shared state.
 */
using System;

using Gardaria.Employee.Api.Entities;
using Gardaria.Employee.Converter.IDtoConverter;
using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.Converter.DtoConverter
{
    public class SettingsConverter : ISettingsConverter
    {
        public Settings GetSettingsFromDTO(string arck, string asr, string csr, string flightReport, string instructorsReport, string lifusReportCP, string lifusReportFO, string qcr, string vibrationReport, string id = null, DateTime? lastUpdateUtc = null)
        {
            // A null timestamp or DateTime.MinValue falls back to the current UTC time. So passing
            // MinValue gives now, while passing a real earlier time keeps that time.
            var settingsAndroid = new Settings
            {
                LastUpdateUtc = lastUpdateUtc != null && lastUpdateUtc.Value != DateTime.MinValue
                    ? lastUpdateUtc.Value
                    : DateTime.UtcNow
            };

            return settingsAndroid;
        }

        /// <summary>
        /// LastUpdateUtc is always the moment of conversion here; no timestamp from the DTO is
        /// used.
        /// </summary>
        public Settings GetSettingsFromDTO(ResponseSettingsDto RsettingsDto)
        {
            var result = new Settings
            {
                LastUpdateUtc = DateTime.UtcNow
            };

            result.LastUpdateUtc = DateTime.UtcNow;
            result.SupervisorOperationalCategory = RsettingsDto.SupervisorOperationalCategory;

            // Url and CheckSumOS are trimmed, so " abc\n" is stored as "abc", and a null value in
            // either field throws here.
            var platformAndroid = new Platform
            {
                Code = RsettingsDto.Android.Code,
                Force = RsettingsDto.Android.Force,
                ForceStaff = RsettingsDto.Android.ForceStaff,
                ForceCrew = RsettingsDto.Android.ForceCrew,
                ForceLogout = RsettingsDto.Android.ForceLogout,
                Url = RsettingsDto.Android.Url.Trim(),
                CheckSumOS = RsettingsDto.Android.CheckSumOS.Trim()
            };

            // The iOS block copies the same fields in the same way as the Android block, so a
            // field added to one block needs adding to the other.
            var platformiOs = new Platform
            {
                Code = RsettingsDto.IOS.Code,
                Force = RsettingsDto.IOS.Force,
                ForceStaff = RsettingsDto.IOS.ForceStaff,
                ForceCrew = RsettingsDto.IOS.ForceCrew,
                ForceLogout = RsettingsDto.IOS.ForceLogout,
                Url = RsettingsDto.IOS.Url.Trim(),
                CheckSumOS = RsettingsDto.IOS.CheckSumOS.Trim()
            };

            // The result holds these new Platform objects, not the DTO's own Android and IOS
            // sections.
            result.Android = platformAndroid;
            result.IOS = platformiOs;
            return result;
        }
    }
}
