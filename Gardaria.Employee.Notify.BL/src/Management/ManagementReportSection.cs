/*
 * Returns the sections for a report id, reading medic reports by exact id and every other report
 * through the repository's similarity lookup.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Notify.BL.IManagement;
using Gardaria.Employee.Notify.DL.IRepository;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Notify.BL.Management
{
    public class ManagementReportSection : ManagementNotifyBase, IManagementReportSection
    {
        private readonly IReportSectionRepository _reportSectionRepository;

        public ManagementReportSection(IReportSectionRepository reportSectionRepository)
        {
            _reportSectionRepository = reportSectionRepository;
        }

        /// <summary>
        /// The mock medic-report resource id and the literal "Medic" use the exact Get. Any other
        /// id, including an unknown one, goes to GetSimilars.
        /// </summary>
        public async Task<IEnumerable<ReportSection>> Get(string idReport)
        {
            if (idReport.Equals(AppResources.MOCK_ID_MedicReport) || idReport.Equals("Medic"))
            {
                return await _reportSectionRepository.Get(idReport);
            }

            return await _reportSectionRepository.GetSimilars(idReport);
        }
    }
}
