/*
 * Converts line-check reports between stored records and screen models. Stored records hold enums
 * as name strings and signatures as JSON text, while screen models hold enums, point lists and
 * field holder objects with a Value. Each layout has a read direction (stored to screen) and a
 * save direction (screen to stored), and each has a collection form that maps every item eagerly
 * through the single-report form. Nested sections and questions are handed to
 * LineCheckSectionMapper and LineCheckQuestionMapper, so their parse rules also govern whether a
 * whole report converts. The save mappings write enums, the nullable first sector and signatures
 * in the same forms the read mappings parse, which lets a report round-trip.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Notify.MVVM.Extensions;
using Gardaria.Employee.Notify.MVVM.Models.Enums;
using Gardaria.Employee.Notify.MVVM.Models.LineCheckModels;
using Xamarin.Forms;
using DomainLineCheckReport = WelsaLin.Domain.LineCheck.ValueObject.LineCheckReport;
using DomainNewLineCheckReport = WelsaLin.Domain.LineCheck.ValueObject.NewLineCheckReport;
using MvxLineCheckReport = Gardaria.Employee.Notify.MVVM.Models.LineCheckModels.LineCheckReport;
using MvxNewLineCheckReport = Gardaria.Employee.Notify.MVVM.Models.LineCheckModels.NewLineCheckReport;

namespace Gardaria.Employee.Notify.MVVM.Mappers.Reports.LineCheck {
    /// <summary>
    /// Maps line-check reports in both the older layout (Convert) and the newer layout (NewConvert)
    /// between stored records and screen models.
    /// </summary>
    public static class LineCheckReportMapper
    {
        /// <summary>
        /// Null input gives null. ToList converts every report at once, so one bad report makes the
        /// whole call throw.
        /// </summary>
        public static IEnumerable<MvxLineCheckReport> Convert(IEnumerable<DomainLineCheckReport> reports) {
            // The result holds one screen model per input report, in the same order. A null
            // element in the input yields a null entry, because the single-report overload returns
            // null for it.
            if (reports == null)
                return null;
            // Select(Convert) resolves to the overload whose parameter is the stored report type,
            // so each element goes through the read mapping below and not the save mapping.
            return reports.Select(Convert).ToList();
        }

        /// <summary>
        /// Role and section are stored as enum names and parsed back with Enum.Parse. Enum.Parse is
        /// case-sensitive and throws on null or on unknown names, so stored text must match an enum
        /// member exactly. Screen fields that hold a Value are filled through their existing
        /// objects rather than replaced.
        /// </summary>
        public static MvxLineCheckReport Convert(DomainLineCheckReport report) {
            // Any failure inside the initializer escapes this method, so no partly filled report
            // is returned. Failures include an Enum.Parse on an unknown role, section or sector
            // name, a signature string that is not JSON for a list of point lists, and a nested
            // question whose Id does not parse as an int in LineCheckQuestionMapper.
            if (report == null)
                return null;
            // FirstSector is optional. Null or empty text maps to a null sector, while any other
            // text must name a KnownLineCheckSector.
            var lineCheckReport = new MvxLineCheckReport {
                ReportRole = (KnownLineCheckRole)Enum.Parse(typeof(KnownLineCheckRole), report.ReportRole),
                CurrentSection = (KnownLineCheckSection)Enum.Parse(typeof(KnownLineCheckSection), report.CurrentSection),
                ReportDate = { Value = report.ReportDate },
                PilotLicenseExpiry = { Value = report.PilotLicenseExpiry },
                FirstSector = { Value = !string.IsNullOrEmpty(report.FirstSector) ? (KnownLineCheckSector?)Enum.Parse(typeof(KnownLineCheckSector), report.FirstSector) : null },
                FirstSectorBlockTime = { Value = report.FirstSectorBlockTime },
                SecondSectorBlockTime = { Value = report.SecondSectorBlockTime },
                FirstSectorSections = LineCheckSectionMapper.Convert(report.FirstSectorSections)?.ToObservableCollection(),
                SecondSectorSections = LineCheckSectionMapper.Convert(report.SecondSectorSections)?.ToObservableCollection(),
                GlobalEvaluation = LineCheckQuestionMapper.Convert(report.GlobalEvaluation),
                IsGeneralSectionValid = report.IsGeneralSectionValid,
                IsFirstSectionValid = report.IsFirstSectionValid,
                IsSecondSectionValid = report.IsSecondSectionValid,
                IsRemarksSectionValid = report.IsRemarksSectionValid,
                IsDoubleReport = report.IsDoubleReport,
                IsReportFinished = report.IsReportFinished,
                PilotName = { Value = report.PilotName },
                PilotLicense = { Value = report.PilotLicense },
                PilotCrewId = { Value = report.PilotCrewId },
                Base = { Value = report.Base },
                SupervisorName = { Value = report.SupervisorName },
                SupervisorCrewId = { Value = report.SupervisorCrewId },
                FirstSectorAircraft = { Value = report.FirstSectorAircraft },
                FirstSectorFlightNumber = { Value = report.FirstSectorFlightNumber },
                FirstSectorFrom = { Value = report.FirstSectorFrom },
                FirstSectorTo = { Value = report.FirstSectorTo },
                SecondSectorAircraft = { Value = report.SecondSectorAircraft },
                SecondSectorFlightNumber = { Value = report.SecondSectorFlightNumber },
                SecondSectorFrom = { Value = report.SecondSectorFrom },
                SecondSectorTo = { Value = report.SecondSectorTo },
                TotalOutcome = { Value = report.TotalOutcome },
                Valoration = { Value = report.Valoration },
                SignatureSupervisor = JsonConvert.DeserializeObject<IEnumerable<IEnumerable<Xamarin.Forms.Point>>>(report.SignatureSupervisor),
                SignatureSupervised = JsonConvert.DeserializeObject<IEnumerable<IEnumerable<Xamarin.Forms.Point>>>(report.SignatureSupervised),
                SignatureSupervisorBase64 = { Value = report.SignatureSupervisorBase64 },
                SignatureSupervisedBase64 = { Value = report.SignatureSupervisedBase64 },
                Agree = { Value = report.Agree },
                RemarksAndRecommendations = { Value = report.RemarksAndRecommendations }
            };
            // The sector the draft was saved with is the one a change of sector is checked against.
            lineCheckReport.PreviousFirstSector = lineCheckReport.FirstSector.Value;
            // Signature point lists come back as whatever the JSON held. SerializeObject writes a
            // null list as the text "null", which deserializes to null again, so an unsigned
            // report round-trips with no signature.
            return lineCheckReport;
        }

        /// <summary>
        /// Collection read for the newer layout. Select(NewConvert) resolves to the overload taking
        /// DomainNewLineCheckReport, so each record goes through the newer-layout read, and null
        /// elements become null entries.
        /// </summary>
        public static IEnumerable<MvxNewLineCheckReport> NewConvert(IEnumerable<DomainNewLineCheckReport> reports)
        {
            // A null list passes through as null, while an empty list gives an empty list, so
            // callers can tell the two apart.
            if (reports == null)
                return null;
            // ToList makes the mapping run now, so a report whose CurrentSection names a section
            // missing from KnownNewLineCheckSection throws here rather than on a later
            // enumeration.
            return reports.Select(NewConvert).ToList();
        }

        /// <summary>
        /// The newer layout parses CurrentSection as KnownNewLineCheckSection, so section names
        /// valid for the older layout may fail to parse here. Competences and events sections
        /// replace the two per-sector section lists.
        /// </summary>
        public static MvxNewLineCheckReport NewConvert(DomainNewLineCheckReport report)
        {
            // Each assignment written as Name = { Value = ... } reads the property and sets Value
            // on the object it returns, so the screen model must already have created those holder
            // objects, and a null holder raises NullReferenceException here. Unlike the older
            // layout, no TotalOutcome, Agree or per-sector section lists are read, and the
            // competences and events sections go to LineCheckSectionMapper.Convert without being
            // turned into observable collections.
            if (report == null)
                return null;
            // The stored flag IsHotTopicsSectionValid feeds the screen flag IsEventsSectionValid.
            // The reverse mapping pairs these same two names.
            var lineCheckReport = new MvxNewLineCheckReport
            {
                ReportRole = (KnownLineCheckRole)Enum.Parse(typeof(KnownLineCheckRole), report.ReportRole),
                CurrentSection = (KnownNewLineCheckSection)Enum.Parse(typeof(KnownNewLineCheckSection), report.CurrentSection),
                ReportDate = { Value = report.ReportDate },
                PilotLicenseExpiry = { Value = report.PilotLicenseExpiry },
                FirstSector = { Value = !string.IsNullOrEmpty(report.FirstSector) ? (KnownLineCheckSector?)Enum.Parse(typeof(KnownLineCheckSector), report.FirstSector) : null },
                PilotName = { Value = report.PilotName },
                PilotLicense = { Value = report.PilotLicense },
                PilotCrewId = { Value = report.PilotCrewId },
                Base = { Value = report.Base },
                SupervisorName = { Value = report.SupervisorName },
                SupervisorCrewId = { Value = report.SupervisorCrewId },
                FirstSectorAircraft = { Value = report.FirstSectorAircraft },
                FirstSectorFlightNumber = { Value = report.FirstSectorFlightNumber },
                FirstSectorFrom = { Value = report.FirstSectorFrom },
                FirstSectorTo = { Value = report.FirstSectorTo },
                FirstSectorBlockTime = { Value = report.FirstSectorBlockTime },
                SecondSectorAircraft = { Value = report.SecondSectorAircraft },
                SecondSectorFlightNumber = { Value = report.SecondSectorFlightNumber },
                SecondSectorFrom = { Value = report.SecondSectorFrom },
                SecondSectorTo = { Value = report.SecondSectorTo },
                SecondSectorBlockTime = { Value = report.SecondSectorBlockTime },
                CompetencesResultSection = LineCheckSectionMapper.Convert(report.CompetencesResultSection),
                EventsSection = LineCheckSectionMapper.Convert(report.EventsSection),
                Valoration = { Value = report.Valoration },
                SignatureSupervisor = JsonConvert.DeserializeObject<IEnumerable<IEnumerable<Point>>>(report.SignatureSupervisor),
                SignatureSupervised = JsonConvert.DeserializeObject<IEnumerable<IEnumerable<Point>>>(report.SignatureSupervised),
                SignatureSupervisorBase64 = { Value = report.SignatureSupervisorBase64 },
                SignatureSupervisedBase64 = { Value = report.SignatureSupervisedBase64 },
                GlobalEvaluation = LineCheckQuestionMapper.Convert(report.GlobalEvaluation),
                RemarksAndRecommendations = { Value = report.RemarksAndRecommendations },
                IsGeneralSectionValid = report.IsGeneralSectionValid,
                IsFirstSectionValid = report.IsFirstSectionValid,
                IsSecondSectionValid = report.IsSecondSectionValid,
                IsCompetencesResultSectionValid = report.IsCompetencesResultSectionValid,
                IsEventsSectionValid = report.IsHotTopicsSectionValid,
                IsRemarksSectionValid = report.IsRemarksSectionValid,
                IsDoubleReport = report.IsDoubleReport,
                IsReportFinished = report.IsReportFinished
            };
            // This is assigned after construction because an object initializer cannot read back
            // the object it is building. It copies the already parsed nullable sector, so a blank
            // stored sector leaves both FirstSector.Value and PreviousFirstSector null.
            lineCheckReport.PreviousFirstSector = lineCheckReport.FirstSector.Value;
            return lineCheckReport;
        }

        /// <summary>
        /// List-to-list form for saving. Null gives null.
        /// </summary>
        public static List<DomainLineCheckReport> Convert(List<MvxLineCheckReport> reports) {
            // Saving a null list returns null and saving an empty list returns an empty list,
            // matching the read direction.
            if (reports == null)
                return null;
            // Select(Convert) here resolves to the save overload taking the screen report, and
            // ToList runs every conversion before the list is returned. A null element becomes a
            // null record in the same position.
            return reports.Select(Convert).ToList();
        }

        /// <summary>
        /// Newer-layout list save: each element goes through the single-report NewConvert that
        /// takes the screen model, so order and count are kept.
        /// </summary>
        public static List<DomainNewLineCheckReport> NewConvert(List<MvxNewLineCheckReport> reports)
        {
            // Null passes through as with the other collection forms, so callers must check the
            // result before iterating it.
            if (reports == null)
                return null;
            return reports.Select(NewConvert).ToList();
        }

        /// <summary>
        /// Writes the screen model back to the stored layout. Enums are saved by name with
        /// ToString, so renaming an enum member breaks parsing of records already stored.
        /// </summary>
        public static DomainLineCheckReport Convert(MvxLineCheckReport report) {
            // Each screen field is read through its holder's Value, so a holder left null on the
            // screen model throws NullReferenceException here. An enum value that is not a defined
            // member is written by ToString as its number, such as "7", and Enum.Parse accepts
            // such digit strings, so it reads back as the same number. Null signature lists are
            // written as the JSON text "null".
            if (report == null)
                return null;
            // FirstSector.Value is nullable. Calling ToString on an empty nullable gives the empty
            // string, which reading back turns into a null sector again.
            return new DomainLineCheckReport {
                ReportRole = report.ReportRole.ToString(),
                CurrentSection = report.CurrentSection.ToString(),
                ReportDate = report.ReportDate.Value,
                PilotLicenseExpiry = report.PilotLicenseExpiry.Value,
                FirstSector = report.FirstSector.Value.ToString(),
                FirstSectorBlockTime = report.FirstSectorBlockTime.Value,
                SecondSectorBlockTime = report.SecondSectorBlockTime.Value,
                FirstSectorSections = LineCheckSectionMapper.Convert(report.FirstSectorSections)?.ToList(),
                SecondSectorSections = LineCheckSectionMapper.Convert(report.SecondSectorSections)?.ToList(),
                GlobalEvaluation = LineCheckQuestionMapper.Convert(report.GlobalEvaluation),
                IsGeneralSectionValid = report.IsGeneralSectionValid,
                IsFirstSectionValid = report.IsFirstSectionValid,
                IsSecondSectionValid = report.IsSecondSectionValid,
                IsRemarksSectionValid = report.IsRemarksSectionValid,
                IsDoubleReport = report.IsDoubleReport,
                IsReportFinished = report.IsReportFinished,
                PilotName = report.PilotName.Value,
                PilotLicense = report.PilotLicense.Value,
                PilotCrewId = report.PilotCrewId.Value,
                Base = report.Base.Value,
                SupervisorName = report.SupervisorName.Value,
                SupervisorCrewId = report.SupervisorCrewId.Value,
                FirstSectorAircraft = report.FirstSectorAircraft.Value,
                FirstSectorFlightNumber = report.FirstSectorFlightNumber.Value,
                FirstSectorFrom = report.FirstSectorFrom.Value,
                FirstSectorTo = report.FirstSectorTo.Value,
                SecondSectorAircraft = report.SecondSectorAircraft.Value,
                SecondSectorFlightNumber = report.SecondSectorFlightNumber.Value,
                SecondSectorFrom = report.SecondSectorFrom.Value,
                SecondSectorTo = report.SecondSectorTo.Value,
                TotalOutcome = report.TotalOutcome.Value,
                Valoration = report.Valoration.Value,
                SignatureSupervisor = JsonConvert.SerializeObject(report.SignatureSupervisor),
                SignatureSupervised = JsonConvert.SerializeObject(report.SignatureSupervised),
                SignatureSupervisedBase64 = report.SignatureSupervisedBase64.Value,
                SignatureSupervisorBase64 = report.SignatureSupervisorBase64.Value,
                Agree = report.Agree.Value,
                RemarksAndRecommendations = report.RemarksAndRecommendations.Value
            };
        }

        /// <summary>
        /// Newer-layout counterpart of the save mapping. It keeps the same enum-name and
        /// JSON-signature conventions, so records round-trip through NewConvert.
        /// </summary>
        public static DomainNewLineCheckReport NewConvert(MvxNewLineCheckReport report)
        {
            // The same holder and enum rules apply as in the older save: a null holder throws, and
            // a null FirstSector.Value is written as the empty string. TotalOutcome and Agree are
            // not written in this layout. The two signatures are written as JSON text that the
            // newer-layout read turns back into point lists, and GlobalEvaluation goes through
            // LineCheckQuestionMapper, which writes each int question Id as its decimal string.
            if (report == null)
                return null;
            // The screen flag IsEventsSectionValid is written into the stored
            // IsHotTopicsSectionValid flag, mirroring the read mapping.
            return new DomainNewLineCheckReport
            {
                ReportRole = report.ReportRole.ToString(),
                CurrentSection = report.CurrentSection.ToString(),
                ReportDate = report.ReportDate.Value,
                PilotLicenseExpiry = report.PilotLicenseExpiry.Value,
                FirstSector = report.FirstSector.Value.ToString(),
                PilotName = report.PilotName.Value,
                PilotLicense = report.PilotLicense.Value,
                PilotCrewId = report.PilotCrewId.Value,
                Base = report.Base.Value,
                SupervisorName = report.SupervisorName.Value,
                SupervisorCrewId = report.SupervisorCrewId.Value,
                FirstSectorAircraft = report.FirstSectorAircraft.Value,
                FirstSectorFlightNumber = report.FirstSectorFlightNumber.Value,
                FirstSectorFrom = report.FirstSectorFrom.Value,
                FirstSectorTo = report.FirstSectorTo.Value,
                FirstSectorBlockTime = report.FirstSectorBlockTime.Value,
                SecondSectorAircraft = report.SecondSectorAircraft.Value,
                SecondSectorFlightNumber = report.SecondSectorFlightNumber.Value,
                SecondSectorFrom = report.SecondSectorFrom.Value,
                SecondSectorTo = report.SecondSectorTo.Value,
                SecondSectorBlockTime = report.SecondSectorBlockTime.Value,
                CompetencesResultSection = LineCheckSectionMapper.Convert(report.CompetencesResultSection),
                EventsSection = LineCheckSectionMapper.Convert(report.EventsSection),
                Valoration = report.Valoration.Value,
                SignatureSupervisor = JsonConvert.SerializeObject(report.SignatureSupervisor),
                SignatureSupervised = JsonConvert.SerializeObject(report.SignatureSupervised),
                SignatureSupervisedBase64 = report.SignatureSupervisedBase64.Value,
                SignatureSupervisorBase64 = report.SignatureSupervisorBase64.Value,
                GlobalEvaluation = LineCheckQuestionMapper.Convert(report.GlobalEvaluation),
                RemarksAndRecommendations = report.RemarksAndRecommendations.Value,
                IsGeneralSectionValid = report.IsGeneralSectionValid,
                IsFirstSectionValid = report.IsFirstSectionValid,
                IsSecondSectionValid = report.IsSecondSectionValid,
                IsCompetencesResultSectionValid = report.IsCompetencesResultSectionValid,
                IsHotTopicsSectionValid = report.IsEventsSectionValid,
                IsRemarksSectionValid = report.IsRemarksSectionValid,
                IsDoubleReport = report.IsDoubleReport,
                IsReportFinished = report.IsReportFinished
            };
        }
    }
}
