/*
 * Serves a fixed catalogue of report definitions, built once in memory and held in a static list
 * shared by every instance of the repository. Each public read first calls CreateReports, which
 * fills that list on first use. Reads then filter the list and can attach sections fetched from
 * the injected section repository. The catalogue forms trees: InstructorsReport finds its children
 * by Id prefix, while the medical entries find theirs through ParentsId. Only RemoveAll reaches
 * the storage inherited from BaseRepository, and it leaves the static catalogue in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.DL.Repository;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Entities.Enums;
using Gardaria.Employee.Notify.DL.Filters;
using Gardaria.Employee.Notify.DL.IRepository;
using Gardaria.Employee.Notify.Resources;
using MvvmCross;

namespace Gardaria.Employee.Notify.DL.Repository
{
    public class ReportRepository : BaseRepository<Report>, IReportRepository
    {
        /// <summary>
        /// Static, so one catalogue is shared by all instances and lives for the whole process. It
        /// stays null until the first read, and Sections values assigned by the read methods stay
        /// on these shared objects for later callers.
        /// </summary>
        private static List<Report> _reports;
        private readonly IReportSectionRepository _reportSectionsRepository;

        public ReportRepository()
        {
            // Resolved through the MvvmCross IoC container at construction, so
            // IReportSectionRepository must be registered before any ReportRepository is created.
            _reportSectionsRepository = Mvx.IoCProvider.Resolve<IReportSectionRepository>();
        }

        /// <summary>
        /// Returns the first catalogue entry whose Id equals id under ordinal, case-sensitive
        /// string.Equals, or null if none matches or id is null. Because Ids repeat, asking for
        /// "InstructorsReportsubreport" always yields the Order 7 entry and never the two Order 8
        /// entries. No sections are loaded here.
        /// </summary>
        public Task<Report> GetById(string id)
        {
            CreateReports();
            return Task.FromResult(_reports.FirstOrDefault(c => c.Id.Equals(id)));
        }

        /// <summary>
        /// With no filter, returns the whole shared list without loading any sections. With a
        /// filter, keeps each report for which any ';'-separated token of its Id equals, ignoring
        /// case, an entry of filter.ReportsAbleToGet. That collection must be non-null, or
        /// Intersect throws. Sections are fetched one report at a time, in list order.
        /// </summary>
        public async Task<IEnumerable<Report>> Get(ReportFilter filter = null)
        {
            CreateReports();
            if (filter == null) { return _reports; }

            // Tokens are compared whole, not by prefix. ReportsAbleToGet {"instructorsreport"}
            // matches the "InstructorsReport" entry but none of the "InstructorsReportsubreport"
            // entries. An Id without ';' yields a single token equal to the whole Id.
            List<Report> result =
                _reports.Where(c =>
                    c.Id.Split(';').Intersect(filter.ReportsAbleToGet, StringComparer.OrdinalIgnoreCase).Any()).
                    ToList();
            if (!filter.IncludeSections) { return result; }
            foreach (Report report in result)
            {
                // Assigns onto the cached Report objects themselves, so the loaded sections remain
                // visible to later calls that do not ask for them.
                report.Sections = await _reportSectionsRepository.Get(report.Id);
            }
            return result;
        }

        /// <summary>
        /// Picks one of two rules for which catalogue entries count as children of idReport, then
        /// optionally fills their sections. The medical rule follows the ParentsId links. The other
        /// rule uses Id prefixes. Both rules require IsSubreport and leave out the entry whose Id
        /// equals idReport itself.
        /// </summary>
        public async Task<IEnumerable<Report>> GetSubReports(string idReport, bool isMedicalReport, bool includeSections)
        {
            // Medical rule: an entry is a child when its ParentsId list contains idReport. For
            // "Medic" this yields the ManageDown, InfoJobAccident and InfoCommonIll entries. The
            // null check leaves out entries that set no ParentsId.
            Func<Report,bool> predicateForMedic= c => c.IsSubreport && !c.Id.Equals(idReport) &&
                c.ParentsId!=null&&
                c.ParentsId.Any(d => d.Equals(idReport));

            // Prefix rule: for "InstructorsReport" this yields the three
            // "InstructorsReportsubreport" entries. The top-level entry is left out because its
            // IsSubreport is false and its Id equals idReport. StartsWith(string) without a
            // comparison argument compares by the current culture.
            Func<Report,bool> predicate = c => c.IsSubreport && !c.Id.Equals(idReport) &&
                                                              c.Id.StartsWith(idReport);
            if (isMedicalReport)
            {
                predicate = predicateForMedic;
            }
            CreateReports();
            List<Report> result = _reports.Where(predicate).ToList();
            if (!includeSections) { return result; }
            foreach (Report report in result)
            {
                // The choice of section lookup follows isMedicalReport, not each report's own
                // data. Medical children load with Get, and prefix children load with GetSimilars.
                if (isMedicalReport)
                {
                    report.Sections = await _reportSectionsRepository.Get(report.Id);
                }
                else
                {
                    report.Sections = await _reportSectionsRepository.GetSimilars(report.Id);
                }
            }
            return result;
        }

        /// <summary>
        /// Clears only the storage reached through BaseRepository.DeleteAllAsync. The static
        /// _reports list is not reset, so later reads still return the in-memory catalogue.
        /// </summary>
        public async Task RemoveAll()
        {
            await DeleteAllAsync();
        }

        /// <summary>
        /// Lazy fill: the first call builds the list, and every later call returns at once.
        /// LastUpdateUtc values therefore record the time of that first build, not the time of each
        /// read.
        /// </summary>
        private static void CreateReports()
        {
            if (_reports != null) return;
            _reports = GetReports();
        }

        /// <summary>
        /// Builds the catalogue in a fixed order, and that order is the order in which every read
        /// returns matches. Version is "1" on every entry. Order, Group, Roles and the navigation
        /// texts are only stored here and are not read by this class.
        /// </summary>
        private static List<Report> GetReports()
        {
            List<Report> result = new List<Report>();
            // Top-level entry with HasSubreports set. Its children are found by the prefix rule
            // because its Id is a prefix of "InstructorsReportsubreport".
            result.Add(new Report()
            {
                Id = "InstructorsReport",
                LastUpdateUtc = DateTime.UtcNow,
                Order = 5,
                TitleResource = AppResources.MOCK_LifusReport,
                ImageResource = "verficacion.svg",
                Version = 1.ToString(),
                Description = AppResources.LineCheckDescription,
                Roles = new List<string>() { AppResources.MOCK_QUALIFICATION_3, AppResources.MOCK_QUALIFICATION_15 },
                HasSubreports=true,
                Group="Evaluaciones"
            });
            // First of three entries sharing one Id. They differ only in Order (7, 8, 8) and
            // TextNavigationButton, so a prefix lookup returns all three, while GetById returns
            // only this one.
            result.Add(new Report()
            {
                Id = "InstructorsReportsubreport",
                LastUpdateUtc = DateTime.UtcNow,
                Order = 7,
                TitleResource = AppResources.MOCK_LifusReport,
                ImageResource = "verficacion.svg",
                Version = 1.ToString(),
                IsSubreport = true,
                SubReportType = SubReportTypeEnum.SPForm,
                TextNavigationButton= AppResources.Captain,
                Description = AppResources.LineCheckDescription,
                Roles = new List<string>() {AppResources.MOCK_QUALIFICATION_3,AppResources.MOCK_QUALIFICATION_15 },
                Group="Evaluaciones"
            });
            result.Add(new Report()
            {
                Id = "InstructorsReportsubreport",
                LastUpdateUtc = DateTime.UtcNow,
                Order = 8,
                TitleResource = AppResources.MOCK_LifusReport,
                ImageResource = "verficacion.svg",
                IsSubreport = true,
                SubReportType = SubReportTypeEnum.SPForm,
                TextNavigationButton = AppResources.FirstOfficer,
                Description = AppResources.LineCheckDescription,
                Version = 1.ToString(),
                Roles = new List<string>() { AppResources.MOCK_QUALIFICATION_3, AppResources.MOCK_QUALIFICATION_15 },
                Group="Evaluaciones"
            });
            result.Add(new Report()
            {
                Id = "InstructorsReportsubreport",
                LastUpdateUtc = DateTime.UtcNow,
                Order = 8,
                TitleResource = AppResources.MOCK_LifusReport,
                ImageResource = "verficacion.svg",
                IsSubreport = true,
                SubReportType = SubReportTypeEnum.SPForm,
                TextNavigationButton = AppResources.CaptainAndFirstOfficer,
                Description = AppResources.LineCheckDescription,
                Version = 1.ToString(),
                Roles = new List<string>() { AppResources.MOCK_QUALIFICATION_3, AppResources.MOCK_QUALIFICATION_15 },
                Group="Evaluaciones"
            });
            // Plain top-level entry with neither HasSubreports nor IsSubreport set, so it is only
            // reached through GetById or Get.
            result.Add(new Report()
            {
                Id = "Vibration",
                LastUpdateUtc = DateTime.UtcNow,
                Order = 6,
                TitleResource = AppResources.MOCK_VibrationReport,
                ImageResource = "vibraciones.svg",
                Version = 1.ToString(),
                Roles = new List<string>() { AppResources.MOCK_ROLE_CP, AppResources.MOCK_ROLE_FO },
                Group="Informes"
            });
            // Is both a subreport and a parent. It hangs under the MOCK_ID_MedicReport root
            // through ParentsId, and LessThreeHours and MoreThreeHours name it as their parent.
            result.Add(new Report()
            {
                Id = AppResources.NotifyDown,
                ParentsId= new List<string>(){ AppResources.MOCK_ID_MedicReport },
                LastUpdateUtc = DateTime.UtcNow,
                Order = 9,
                TitleResource = AppResources.NotificationDown,
                TextNavigationButton = AppResources.NotifyDown,
                ImageResource = "medico.svg",
                HasSubreports = true,
                IsSubreport = true,
                SubReportType = SubReportTypeEnum.SPForm,
                Description = AppResources.NotifyDownDescription,
                Version = 1.ToString(),
                Roles = new List<string>() { AppResources.MOCK_ROLE_ALL },
                IsEnabledWithoutConnection = false,
                Group="Informes"
            });
            // Root of the first medical tree. Its Id comes from resources, so a filter must list
            // that resource value to select it in Get.
            result.Add(new Report()
            {
                Id = AppResources.MOCK_ID_MedicReport,
                LastUpdateUtc = DateTime.UtcNow,
                Order = 6,
                TitleResource = AppResources.MOCK_MedicReport,
                Description = AppResources.MedicReportDescription,
                HasSubreports = true,
                ImageResource = "medico.svg",
                Version = 1.ToString(),
                Roles = new List<string>() { AppResources.MOCK_ROLE_ALL },
                IsEnabledWithoutConnection = false,
                Group="Informes"
            });
            // Second medical root, with the literal Id "Medic" and the same title and description
            // as the entry above. ManageDown, InfoJobAccident and InfoCommonIll point to it by
            // that literal.
            result.Add(new Report()
            {
                Id = "Medic",
                LastUpdateUtc = DateTime.UtcNow,
                Order = 7,
                TitleResource = AppResources.MOCK_MedicReport,
                Description = AppResources.MedicReportDescription,
                HasSubreports = true,
                ImageResource = "medico.svg",
                Version = 1.ToString(),
                Roles = new List<string>() { AppResources.MOCK_ROLE_ALL },
                IsEnabledWithoutConnection = false,
                Group="Informes"
            });
            // Third level of the first medical tree: a child of NotifyDown and parent of the three
            // CallFrom entries below.
            result.Add(new Report()
            {
                Id = AppResources.LessThreeHours,
                ParentsId = new List<string>() { AppResources.NotifyDown },
                LastUpdateUtc = DateTime.UtcNow,
                Order = 10,
                TitleResource = AppResources.NotificationDown,
                TextNavigationButton = AppResources.LessThreeHours,
                ImageResource = "medico.svg",
                HasSubreports = true,
                IsSubreport = true,
                SubReportType = SubReportTypeEnum.SPForm,
                Description = AppResources.LessThreeHoursDescription,
                Version = 1.ToString(),
                Roles = new List<string>() { AppResources.MOCK_ROLE_ALL },
                Group = "Informes"
            });
            // Leaf with no subreports. Unlike the intermediate nodes, it carries a Value taken
            // from resources, and its Description is empty.
            result.Add(new Report()
            {
                Id = AppResources.CallFromSpain,
                ParentsId = new List<string>() { AppResources.LessThreeHours},
                LastUpdateUtc = DateTime.UtcNow,
                Order = 10,
                TitleResource = AppResources.CallFromSpainDown,
                TextNavigationButton = AppResources.CallFromSpainDown,
                ImageResource = "medico.svg",
                HasSubreports = false,
                IsSubreport = true,
                SubReportType = SubReportTypeEnum.SPForm,
                Description = string.Empty,
                Version = 1.ToString(),
                Value= AppResources.NumFromSpain,
                Roles = new List<string>() { AppResources.MOCK_ROLE_ALL },
                Group = "Informes"
            });
            result.Add(new Report()
            {
                Id = AppResources.CallFromFrance,
                ParentsId = new List<string>() { AppResources.LessThreeHours },
                LastUpdateUtc = DateTime.UtcNow,
                Order = 10,
                TitleResource = AppResources.CallFromFranceDown,
                TextNavigationButton = AppResources.CallFromFranceDown,
                ImageResource = "medico.svg",
                HasSubreports = false,
                IsSubreport = true,
                SubReportType = SubReportTypeEnum.SPForm,
                Description = string.Empty,
                Version = 1.ToString(),
                Value = AppResources.NumFromFrance,
                Roles = new List<string>() { AppResources.MOCK_ROLE_ALL },
                Group = "Informes"
            });
            result.Add(new Report()
            {
                Id = AppResources.CallFromItaly,
                ParentsId = new List<string>() { AppResources.LessThreeHours },
                LastUpdateUtc = DateTime.UtcNow,
                Order = 10,
                TitleResource = AppResources.CallFromItalyDown,
                TextNavigationButton = AppResources.CallFromItalyDown,
                ImageResource = "medico.svg",
                HasSubreports = false,
                IsSubreport = true,
                SubReportType = SubReportTypeEnum.SPForm,
                Description = string.Empty,
                Version = 1.ToString(),
                Value= AppResources.NumFromItaly,
                Roles = new List<string>() { AppResources.MOCK_ROLE_ALL },
                Group = "Informes"
            });
            // Sibling of LessThreeHours under NotifyDown, but a leaf with no Description.
            result.Add(new Report()
            {
                Id = AppResources.MoreThreeHours,
                LastUpdateUtc = DateTime.UtcNow,
                ParentsId = new List<string>() { AppResources.NotifyDown },
                Order = 10,
                TitleResource = AppResources.NotificationDown,
                TextNavigationButton = AppResources.MoreThreeHours,
                ImageResource = "medico.svg",
                HasSubreports = false,
                IsSubreport = true,
                SubReportType = SubReportTypeEnum.SPForm,
                Version = 1.ToString(),
                Roles = new List<string>() { AppResources.MOCK_ROLE_ALL },
                Group="Informes"
            });
            // Child of the literal "Medic" root and parent of NotifyUp and ExpandDown.
            result.Add(new Report()
            {
                Id = AppResources.ManageDown,
                ParentsId= new List<string>() { "Medic" },
                LastUpdateUtc = DateTime.UtcNow,
                Order = 10,
                TitleResource = AppResources.ManagementDown,
                TextNavigationButton = AppResources.ManageDown,
                ImageResource = "medico.svg",
                HasSubreports = true,
                IsSubreport = true,
                SubReportType = SubReportTypeEnum.SPForm,
                Description = AppResources.ManageDownDescription,
                Version = 1.ToString(),
                Roles = new List<string>() { AppResources.MOCK_ROLE_ALL },
                Group="Informes"
            });
            result.Add(new Report()
            {
                Id = AppResources.NotifyUp,
                ParentsId= new List<string>() { AppResources.ManageDown},
                LastUpdateUtc = DateTime.UtcNow,
                Order = 10,
                TitleResource = AppResources.NotificationUp,
                TextNavigationButton = AppResources.NotifyUp,
                ImageResource = "medico.svg",
                HasSubreports = false,
                IsSubreport = true,
                SubReportType = SubReportTypeEnum.SPForm,
                Version = 1.ToString(),
                Roles = new List<string>() { AppResources.MOCK_ROLE_ALL },
                Group="Informes"
            });
            result.Add(new Report()
            {
                Id = AppResources.ExpandDown,
                ParentsId= new List<string>() { AppResources.ManageDown },
                LastUpdateUtc = DateTime.UtcNow,
                Order = 10,
                TitleResource = AppResources.ExpansionDown,
                TextNavigationButton = AppResources.ExpandDown,
                ImageResource = "medico.svg",
                HasSubreports = false,
                IsSubreport = true,
                Description = AppResources.ExpandDownDescription,
                SubReportType = SubReportTypeEnum.SPForm,
                Version = 1.ToString(),
                Roles = new List<string>() { AppResources.MOCK_ROLE_ALL },
                Group="Informes"
            });
            // Lists two parents, so a medical GetSubReports call for either root returns it. Its
            // SubReportType is AnotherForm, while the other medical children use SPForm.
            result.Add(new Report()
            {
                Id = AppResources.InfoJobAccident,
                ParentsId= new List<string>() { "Medic",AppResources.MOCK_ID_MedicReport },
                LastUpdateUtc = DateTime.UtcNow,
                Order = 11,
                TitleResource = AppResources.JobAccident,
                TextNavigationButton = AppResources.InfoJobAccident,
                ImageResource = "medico.svg",
                HasSubreports = false,
                IsSubreport = true,
                SubReportType = SubReportTypeEnum.AnotherForm,
                Version = 1.ToString(),
                Roles = new List<string>() { AppResources.MOCK_ROLE_ALL },
                Group="Informes"
            });
            result.Add(new Report()
            {
                Id = AppResources.InfoCommonIll,
                ParentsId= new List<string>() { "Medic",AppResources.MOCK_ID_MedicReport },
                LastUpdateUtc = DateTime.UtcNow,
                Order = 12,
                TitleResource = AppResources.CommonIll,
                TextNavigationButton = AppResources.InfoCommonIll,
                ImageResource = "medico.svg",
                HasSubreports = false,
                IsSubreport = true,
                SubReportType = SubReportTypeEnum.AnotherForm,
                Description  = AppResources.CommonIllDescription,
                Version = 1.ToString(),
                Roles = new List<string>() { AppResources.MOCK_ROLE_ALL },
                Group="Informes"
            });
            // Stands outside both trees: no parent, no subreport flags and no Group, and CanReset
            // is explicitly false. Its ImageResource is an empty string.
            result.Add(new Report()
            {
                Id = AppResources.MOCK_ID_CrewQualificationCard,
                LastUpdateUtc = DateTime.UtcNow,
                Order=13,
                TitleResource=AppResources.Qualification_Card,
                ImageResource=string.Empty,
                Version = 1.ToString(),
                CanReset=false,
                Roles = new List<string>() { AppResources.MOCK_ROLE_ALL }
            });
            return result;
        }
    }
}
