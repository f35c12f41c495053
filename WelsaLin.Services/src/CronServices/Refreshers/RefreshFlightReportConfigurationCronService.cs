/*
 * Keeps the flight report configuration cached locally for a crew user with the Flight permission,
 * through the BaseCronService hooks. Unlike the list-based refreshers, it handles a single
 * configuration object whose IsEmpty and IsExpired flags drive the decision in HasToStartCron.
 * CronBreakCondition inverts HasToStartCron, and CronAction downloads, saves and broadcasts the
 * configuration. Every collaborator is resolved from the MvvmCross container when the service is
 * constructed.
 */
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Services.IServices;
using WelsaLin.Domain.FlightReport.Services;
using WelsaLin.Domain.Permissions.Services;
using WelsaLin.Services.CronServices.Base;

namespace WelsaLin.Services.CronServices.Refreshers
{
    public class RefreshFlightReportConfigurationCronService : BaseCronService
    {
        private readonly IManagementUser _userManagement;
        private readonly IMessagingCenterService _messaging;
        private readonly IConnectionService _connectionService;
        private readonly ICrashlyticsService _crashlyticsService;
        private readonly IFlightReportConfigurationRepository _flightReportConfigurationRepository;
        private readonly IFunctionalityPermissionRepository _functionalitiesPermissionsRepository;

        public RefreshFlightReportConfigurationCronService()
        {
            _userManagement = Mvx.IoCProvider.Resolve<IManagementUser>();
            _messaging = Mvx.IoCProvider.Resolve<IMessagingCenterService>();
            _connectionService = Mvx.IoCProvider.Resolve<IConnectionService>();
            _crashlyticsService = Mvx.IoCProvider.Resolve<ICrashlyticsService>();
            _functionalitiesPermissionsRepository = Mvx.IoCProvider.Resolve<IFunctionalityPermissionRepository>();
            _flightReportConfigurationRepository = Mvx.IoCProvider.Resolve<IFlightReportConfigurationRepository>();
        }

        protected override int MinutesToStart => 0;

        protected override int MinutesToCheck => 5;

        protected override async Task CronAction()
        {
            // A missing connection or missing user ends the run with no save and no message.
            if (!_connectionService.IsConnected())
            {
                return;
            }

            var user = await _userManagement.GetAsync();
            if (user == null)
            {
                return;
            }

            var configurationResult = await _flightReportConfigurationRepository.GetConfigurationFromApiAsync();

            if (!configurationResult.IsSuccess)
            {
                // Records the first error's stack trace, or null when none exists.
                // FlightReportConfiguration.Empty then replaces the data so that the save below
                // still runs.
                _crashlyticsService.LogError(1,
                        $"{GetType().Name}, failed to refresh flight report configuration for the user {user.CrewData.CrewId}",
                        configurationResult.Errors.FirstOrDefault()?.Exception?.StackTrace);

                // Storing Empty means a later HasToStartCron sees IsEmpty, if the repository
                // returns what was saved, and asks for another refresh.
                configurationResult.Data = Domain.FlightReport.ValueObject.FlightReportConfiguration.Empty;
            }


            // The save and the FlightReportConfigurationRefreshed broadcast happen on both success
            // and failure. Receivers get the whole result and can check IsSuccess.
            await _flightReportConfigurationRepository.SaveConfigurationAsync(configurationResult.Data);
            _messaging.Send("FlightReportConfigurationRefreshed", "FlightReportConfigurationRefreshed", configurationResult);
        }

        protected override async Task<bool> CronBreakCondition()
        {
            // Returns true when HasToStartCron reports no work, which stops the cron once a
            // non-expired configuration is stored or the user no longer qualifies.
            return !await HasToStartCron();
        }

        protected override async Task<bool> HasToStartCron()
        {
            var user = await _userManagement.GetAsync();

            if (user == null)
            {
                return false;
            }

            if (!user.IsCrew)
            {
                return false;
            }

            var permissions = await _functionalitiesPermissionsRepository.GetActivePermissionsFromLocalAsync();

            // The Flight permission code gates this refresher and
            // RefreshFlightReportQuestionsCronService alike. permissions.Data is used whether or
            // not the local read succeeded.
            if (!permissions.Data.Any(f => f.Code == "Flight"))
            {
                return false;
            }

            var configurationResult = await _flightReportConfigurationRepository.GetConfigurationFromLocalAsync();

            // A failed read or an empty configuration forces a refresh.
            if (!configurationResult.IsSuccess || configurationResult.Data.IsEmpty)
            {
                return true;
            }

            // Otherwise the stored configuration's own expiry flag decides.
            return configurationResult.Data.IsExpired;
        }
    }
}
