/*
 * Provides the shared base for the Notify report customizations. The constructor pulls the report,
 * field, section, instance, scheduler and dialog services from the MvvmCross IoC container, and
 * subclasses reach most of them through protected fields. InitializeSections records the user and
 * trims the leading section of a subreport before returning the section list. GetAirportsAsync
 * fetches airports and caches them in _airports, and CheckIfAirportExist searches that cache. The
 * cache must therefore be filled before any lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Entities.DataModel.Users;
using Gardaria.Employee.MVVM.IViewModels;
using Gardaria.Employee.MVVM.ViewModels.ReportCostumizations;
using Gardaria.Employee.Notify.BL.IManagement;
using Gardaria.Employee.Notify.MVVM.Utils;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Notify.Services.IServices;
using WelsaLin.Domain.Common.ValueObject;

namespace Gardaria.Employee.Notify.MVVM.ViewModels.ReportCostumizations
{
    public class NotifyBaseReportCustomization : BaseReportCustomization
    {
        /// <summary>
        /// Number of leading sections that InitializeSections drops from a subreport; with 1,
        /// sections [A, B, C] become [B, C].
        /// </summary>
        public const int SkipLabelOfMandatoryFields = 1;
        private readonly IManagementSharedScheduler _managementSharedScheduler;
        protected readonly IManagementReportInstance _managementReportInstance;
        protected readonly IManagementReport _managementReport;
        protected readonly IManagementReportField _managementReportField;
        protected readonly IManagementReportSection _managementReportSection;
        protected readonly INotifyDialogService _messageService;
        private EmployeeUser _user;
        private List<Airport> _airports;

        /// <summary>
        /// Each service is resolved at construction, so every one must be registered in the
        /// container before any customization object is created.
        /// </summary>
        public NotifyBaseReportCustomization()
        {
            _messageService = Mvx.IoCProvider.Resolve<INotifyDialogService>();
            _managementReport = Mvx.IoCProvider.Resolve<IManagementReport>();
            _managementReportField = Mvx.IoCProvider.Resolve<IManagementReportField>();
            _managementReportSection = Mvx.IoCProvider.Resolve<IManagementReportSection>();
            _managementReportInstance = Mvx.IoCProvider.Resolve<IManagementReportInstance>();
            _managementSharedScheduler = Mvx.IoCProvider.Resolve<IManagementSharedScheduler>();
        }

        /// <summary>
        /// For a subreport, report.Sections is replaced with a deferred Skip over the old sequence,
        /// so the caller's Report is changed as well. The returned list is a new List built from
        /// that sequence.
        /// </summary>
        public async override Task<InitializeSectionsResults> InitializeSections(EmployeeUser user, Report report)
        {
            _user = user;

            if (report.IsSubreport)
            {
                report.Sections = report.Sections.Skip(SkipLabelOfMandatoryFields);
            }

            return new InitializeSectionsResults { Sections = report.Sections.ToList() };
        }

        /// <summary>
        /// Replaces the cached _airports with the fetched list and returns that same list.
        /// </summary>
        public async Task<IEnumerable<Airport>> GetAirportsAsync()
        {
            var airports = await _managementReport.GetAirports();

            return _airports = airports.ToList();
        }

        /// <summary>
        /// _airports is set only by GetAirportsAsync, so that call must have completed first. The
        /// argument is upper-cased and compared with ordinal Equals, so "mad" matches a stored
        /// "MAD" but not a stored "Mad".
        /// </summary>
        private bool CheckIfAirportExist(string defaultValue)
        {
            return _airports.Exists(a => a.IataCode.Equals(defaultValue.ToUpper()));
        }
    }
}
