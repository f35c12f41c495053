/*
 * Declares two overloads that build a Settings object: one from a set of named string values with
 * an optional id and timestamp, the other from a settings response DTO.
 */
using System;

using Gardaria.Employee.Api.Entities;
using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.Converter.IDtoConverter
{
    public interface ISettingsConverter
    {
        public Settings GetSettingsFromDTO(string arck, string asr, string csr, string flightReport, string instructorsReport, string lifusReportCP, string lifusReportFO, string qcr, string vibrationReport, string id = null, DateTime? lastUpdateUtc = null);
        public Settings GetSettingsFromDTO(ResponseSettingsDto RsettingsDto);
    }
}
