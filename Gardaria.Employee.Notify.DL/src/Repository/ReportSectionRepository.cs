/*
 * Returns the sections of a report, each with its ordered fields, built from a list of section
 * records defined in code. Each public query first rebuilds the static section list. It then keeps
 * the sections whose ReportId matches the requested id, plus those marked "*". Each kept section
 * is copied into a new instance through reflection and sorted by Order. One batched request to the
 * fields repository follows, and the matching fields are handed out to each section as copied,
 * ordered lists. The fields repository comes from the MvvmCross IoC provider when the repository
 * is constructed.
 */
using MvvmCross;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.DL.Repository;
using Gardaria.Employee.Notify.DL.IRepository;

namespace Gardaria.Employee.Notify.DL.Repository
{
    /// <summary>
    /// Section data lives in a static list rather than in storage, so Get and GetSimilars are the
    /// only operations this type adds beyond the base repository.
    /// </summary>
    public class ReportSectionRepository : BaseRepository<ReportSection>, IReportSectionRepository
    {
        /// <summary>
        /// A ReportId equal to this value puts a section into the result of every query; it is
        /// compared with plain, case-sensitive Equals.
        /// </summary>
        private const string ALL = "*";          
        /// <summary>
        /// Shared by all instances. It is null until the first query and is replaced on every Get
        /// or GetSimilars call by CreateReportSections.
        /// </summary>
        private static IEnumerable<ReportSection> _reportSections = null;
        private readonly IReportFieldsRepository _reportFieldsRepository;

        public ReportSectionRepository()
        {
            // IReportFieldsRepository must already be registered with the MvvmCross IoC provider
            // when this constructor runs.
            _reportFieldsRepository = Mvx.IoCProvider.Resolve<IReportFieldsRepository>();
        }

        /// <summary>
        /// Matches ReportId exactly, ignoring case. For example, "vibration" selects the six
        /// "Vibration" sections plus InfoSection, ordered -1, 0, 1, 2, 3, 4, 5. A null idReport
        /// makes Equals return false, leaving only the "*" sections.
        /// </summary>
        public async Task<IEnumerable<ReportSection>> Get(string idReport)
        {
            // The list is rebuilt on every call, so LastUpdateUtc on each section is the time of
            // this call.
            CreateReportSections();

            // OrderBy is stable, so sections with equal Order keep the order in which CreateMock
            // adds them.
            var sections = _reportSections.Where(c => c.ReportId.Equals(idReport, StringComparison.OrdinalIgnoreCase) || c.ReportId.Equals(ALL))
                                                    .Select(c => CloneSection(c))
                                                    .OrderBy(c => c.Order).ToList();

            // A single request carries the ids of all selected sections. ToList stores the result
            // once, so the loop below filters an in-memory list.
            var fields = (await _reportFieldsRepository.Get(sections.Select(c => c.Id))).ToList();
            for (int i = 0; i < sections.Count; i++)
                sections[i].Fields = fields.Where(c => c.SectionId.Equals(sections[i].Id, StringComparison.OrdinalIgnoreCase)).Select(c => CloneReportField(c)).OrderBy(c => c.Order).ToList();

            return sections;
        }

        /// <summary>
        /// Matches any section whose lower-cased ReportId contains the lower-cased idReport. For
        /// example, "vib" selects the "Vibration" sections, and an empty string selects every
        /// section, because Contains("") is true.
        /// </summary>
        public async Task<IEnumerable<ReportSection>> GetSimilars(String idReport)
        {
            CreateReportSections();

            // ToLower uses the current culture, the same as the ReportId side in the filter below.
            idReport = idReport?.ToLower();

            var sections = _reportSections.Where(c => c.ReportId.ToLower().Contains(idReport) || c.ReportId.Equals(ALL))
                                                    .Select(c => (CloneSection(c)))
                                                    .OrderBy(c => c.Order).ToList();

            // Unlike in Get, this result is not copied into a list, so it is enumerated once per
            // section in the loop below.
            var fields = await _reportFieldsRepository.Get(sections.Select(c => c.Id));
            for (int i = 0; i < sections.Count(); i++)
                sections[i].Fields = fields.Where(c => c.SectionId.Equals(sections[i].Id, StringComparison.OrdinalIgnoreCase)).Select(c => (CloneReportField(c))).OrderBy(c => c.Order).ToList();

            return sections;
        }
        private static ReportSection CloneSection(ReportSection section)
        {
            var result = new ReportSection();
            // The copy also takes over the source's Fields value, but Get and GetSimilars replace
            // it right after cloning.
            CloneObject(section, result);
            return result;
        }

        private static ReportField CloneReportField(ReportField field)
        {
            var result = new ReportField();
            CloneObject(field, result);
            return result;
        }
        /// <summary>
        /// The properties of source are copied onto target by name through reflection. Both arguments
        /// must be non-null.
        /// </summary>
        private static void CloneObject(Object source, Object target)
        {
            // Every public property except IsNull is read from the source.
            var properties = source.GetType().GetProperties().Where(p => p.Name != "IsNull");
            foreach (PropertyInfo prop in properties)
            {
                // A property is looked up on the target by name and skipped when the target has
                // none. The copy is shallow, so reference-type values are shared between source
                // and target.
                target.GetType().GetProperty(prop.Name)?.SetValue(target, prop.GetValue(source, null), null);
            }
        }
        private static void CreateReportSections()
        {
            // There is no caching: every call builds fresh ReportSection objects with a new
            // LastUpdateUtc.
            _reportSections = CreateMock();
        }

        /// <summary>
        /// Groups sections by ReportId. Some ReportIds are literal strings, others are AppResources
        /// values, so whether a query matches those depends on the resource text.
        /// </summary>
        private static IEnumerable<ReportSection> CreateMock()
        {
            List<ReportSection> sections = new List<ReportSection>();

            // ReportId "*" together with Order -1 places this section first in every result whose
            // other sections have Order 0 or more.
            sections.Add(new ReportSection()
            {
                Id = "InfoSection",
                ReportId = ALL,
                Title = string.Empty,
                DefaultCollapsed = false,
                Description = string.Empty,
                IsScrollable = false,
                HelpResourceName = string.Empty,
                IsCollapsed = false,
                LastUpdateUtc = DateTime.UtcNow,
                Order = -1,
                HasBorder = false,
            });

			// The Vibration sections use Orders 0 to 5, which sets their display sequence after
			// InfoSection.
			sections.Add(new ReportSection()
			{
				Id = "VibrationGeneral",
				ReportId = "Vibration",
				Title = AppResources.Section_Vibration_VibrationGeneral,
                HasSpecialCollapasable = false,
                DefaultCollapsed = true,
                Description = "",
				IsScrollable = false,
				HelpResourceName = string.Empty,
				IsCollapsed = false,
				LastUpdateUtc = DateTime.UtcNow,
				Order = 0
			});

            sections.Add(new ReportSection()
            {
                Id = "VibrationFlightConditions",
                ReportId = "Vibration",
                Title = AppResources.Section_Vibration_VibrationFlightConditions,
                HasSpecialCollapasable = false,
                DefaultCollapsed = true,
                Description = "",
                IsScrollable = false,
                HelpResourceName = string.Empty,
                IsCollapsed = false,
                LastUpdateUtc = DateTime.UtcNow,
                Order = 1
            });
            sections.Add(new ReportSection()
            {
                Id = "VibrationObservations",
                ReportId = "Vibration",
                Title = AppResources.Section_Vibration_VibrationObservations,
                HasSpecialCollapasable = false,
                DefaultCollapsed = true,
                Description = "",
                IsScrollable = false,
                HelpResourceName = string.Empty,
                IsCollapsed = false,
                LastUpdateUtc = DateTime.UtcNow,
                Order = 2
            });
            sections.Add(new ReportSection()
            {
                Id = "VibrationAPOn",
                ReportId = "Vibration",
                Title = AppResources.Section_Vibration_VibrationAPOn,
                HasSpecialCollapasable = false,
                DefaultCollapsed = true,
                Description = "",
                IsScrollable = false,
                HelpResourceName = string.Empty,
                IsCollapsed = false,
                LastUpdateUtc = DateTime.UtcNow,
                Order = 3
            });
            sections.Add(new ReportSection()
            {
                Id = "VibrationAPOff",
                ReportId = "Vibration",
                Title = AppResources.Section_Vibration_VibrationAPOff,
                HasSpecialCollapasable = false,
                DefaultCollapsed = true,
                Description = "",
                IsScrollable = false,
                HelpResourceName = string.Empty,
                IsCollapsed = false,
                LastUpdateUtc = DateTime.UtcNow,
                Order = 4
            });
            // The only Vibration section with an empty title and DefaultCollapsed false.
            sections.Add(new ReportSection()
            {
                Id = "VibrationLastSection",
                ReportId = "Vibration",
                Title = string.Empty,
                HasSpecialCollapasable = false,
                DefaultCollapsed = false,
                Description = "",
                IsScrollable = false,
                HelpResourceName = string.Empty,
                IsCollapsed = false,
                LastUpdateUtc = DateTime.UtcNow,
                Order = 5,
                HasBorder = false,
            });
			// Shares its ReportId with MedicalNotification. Orders 0 and 10 put this section first
			// in that pair.
			sections.Add(new ReportSection()
			{
				Id = "AllFieldsMantatoryMedicalNotification",
				ReportId = AppResources.MoreThreeHours,
				Title = string.Empty,
				HasSpecialCollapasable = false,
				DefaultCollapsed = false,
				Description = string.Empty,
                HasBorder = false,
				IsScrollable = false,
				HelpResourceName = string.Empty,
				IsCollapsed = false,
				LastUpdateUtc = DateTime.UtcNow,
                Order = 0
			});
			// Order 10 places this section after AllFieldsMantatoryMedicalNotification in any
			// result that holds both.
			sections.Add(new ReportSection()
            {
                Id = "MedicalNotification",
                ReportId = AppResources.MoreThreeHours,
                Title = string.Empty,
                HasSpecialCollapasable = false,
                DefaultCollapsed = false,
                Description = "",

                IsScrollable = false,
                HelpResourceName = string.Empty,
                IsCollapsed = false,
                LastUpdateUtc = DateTime.UtcNow,
                Order = 10,
            });

            // Orders 11 and 12 here and below only order these sections against others that share
            // their ReportId or that come from "*".
            sections.Add(new ReportSection()
            {
                Id = "MedicalExtension",
                ReportId = AppResources.ExpandDown,
                Title = string.Empty,
                HasSpecialCollapasable = false,
                DefaultCollapsed = false,
                Description = "",
                IsScrollable = false,
                HelpResourceName = string.Empty,
                IsCollapsed = false,
                HasBorder = false,
                LastUpdateUtc = DateTime.UtcNow,
                Order = 11
            });

            sections.Add(new ReportSection()
            {
                Id = "MedicalDischargeNotification",
                ReportId = AppResources.NotifyUp,
                Title = string.Empty,
                HasSpecialCollapasable = false,
                DefaultCollapsed = false,
                Description = "",
                IsScrollable = false,
                HelpResourceName = string.Empty,
                IsCollapsed = false,
                HasBorder = false,
                LastUpdateUtc = DateTime.UtcNow,
                Order = 12
            });

			// Title, Description, IsScrollable and HelpResourceName are not set here, so they keep
			// the ReportSection defaults.
			sections.Add(new ReportSection()
			{
				Id = "JobAccident",
				ReportId = AppResources.InfoJobAccident,
				DefaultCollapsed = false,
				HasBorder = false,
				IsCollapsed = false,
				Order = 13,
				LastUpdateUtc = DateTime.UtcNow,
			});

			// Order 2 and CommonIllSection's Order 1 matter only if both ReportId resources match
			// the same query.
			sections.Add(new ReportSection()
			{
				Id = "MOCK_ID_CrewQualificationCardSection",
				ReportId = AppResources.MOCK_ID_CrewQualificationCard,
				Title = string.Empty,
				DefaultCollapsed = false,
				Description = string.Empty,
				HasBorder = false,
				IsScrollable = false,
				HelpResourceName = string.Empty,
				IsCollapsed = false,
				LastUpdateUtc = DateTime.UtcNow,
				Order = 2
			});

			sections.Add(new ReportSection()
			{
				Id = "CommonIllSection",
				ReportId = AppResources.InfoCommonIll,
				Title = string.Empty,
				DefaultCollapsed = false,
				Description = string.Empty,
				HasBorder = false,
				IsScrollable = false,
				HelpResourceName = string.Empty,
				IsCollapsed = false,
				LastUpdateUtc = DateTime.UtcNow,
				Order = 1
			});
			// The simulator sections are appended last, so they follow all other sections when
			// Order values tie.
			sections.AddRange(MockSimulatorSection());


			return sections;
        }

        /// <summary>
        /// Builds six sections that share the ReportId AppResources.MOCK_ID_SIM, with Orders 1 to
        /// 6. Their Ids come from resources, while four of the titles are literal text.
        /// </summary>
        private static IEnumerable<ReportSection> MockSimulatorSection()
        {
	        List<ReportSection> newSections = new List<ReportSection>();

		        newSections.Add(new ReportSection()
		        {
			        Id = AppResources.MOCK_SECTIONID_SIMGENERAL,
			        ReportId = AppResources.MOCK_ID_SIM,
			        Title = AppResources.Sim_General_Info_Title,
			        DefaultCollapsed = false,
			        HasBorder = false,
			        IsScrollable = false,
			        HelpResourceName = string.Empty,
			        IsCollapsed = false,
			        LastUpdateUtc = DateTime.UtcNow,
			        Order = 1
		        });

		        newSections.Add(new ReportSection()
		        {
			        Id = AppResources.MOCK_SECTIONID_SIMCOMPETENCES,
			        ReportId = AppResources.MOCK_ID_SIM,
			        Title = "Competences result",
			        DefaultCollapsed = false,
			        HasBorder = false,
			        IsScrollable = false,
			        HelpResourceName = string.Empty,
			        IsCollapsed = false,
			        LastUpdateUtc = DateTime.UtcNow,
			        Order = 2
		        });

		        newSections.Add(new ReportSection()
		        {
			        Id = AppResources.MOCK_SECTIONID_SIMREPEATED,
			        ReportId = AppResources.MOCK_ID_SIM,
			        Title = "Repeated Maneuvers",
			        DefaultCollapsed = false,
			        HasBorder = false,
			        IsScrollable = false,
			        HelpResourceName = string.Empty,
			        IsCollapsed = false,
			        LastUpdateUtc = DateTime.UtcNow,
			        Order = 3
		        });

		        // This section and the Appendix section are the only ones here created with
		        // IsVisible false.
		        newSections.Add(new ReportSection()
		        {
			        Id = AppResources.MOCK_SECTIONID_OPCFORM,
			        ReportId = AppResources.MOCK_ID_SIM,
			        Title = "OPC Form",
			        DefaultCollapsed = false,
			        HasBorder = false,
			        IsScrollable = false,
			        IsVisible = false,
			        HelpResourceName = string.Empty,
			        IsCollapsed = false,
			        LastUpdateUtc = DateTime.UtcNow,
			        Order = 4
		        });

		        newSections.Add(new ReportSection()
		        {
			        Id = AppResources.MOCK_SECTIONID_SIMAPPENDIX,
			        ReportId = AppResources.MOCK_ID_SIM,
			        Title = "Appendix 9 Maneuvers",
			        DefaultCollapsed = false,
			        HasBorder = false,
			        IsScrollable = false,
			        IsVisible = false,
			        HelpResourceName = string.Empty,
			        IsCollapsed = false,
			        LastUpdateUtc = DateTime.UtcNow,
			        Order = 5
		        });

		        // The final simulator section, Order 6, sorts after the other five in a query for
		        // this report.
		        newSections.Add(new ReportSection() { 
			        Id = AppResources.MOCK_SECTIONID_SIMREMARKS,
			        ReportId = AppResources.MOCK_ID_SIM,
			        Title = "Remarks and Recommendations",
			        DefaultCollapsed = false,
			        HasBorder = false,
			        IsScrollable = false,
			        HelpResourceName = string.Empty,
			        IsCollapsed = false,
			        LastUpdateUtc = DateTime.UtcNow,
			        Order = 6
		        });

            return newSections;
        }
    }
}
