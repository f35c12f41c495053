/*
 * Refreshes the airport bases, held as a single AirportBases value, following the same cycle used
 * for aircraft. CronAction does nothing when offline or with no user. Otherwise it fetches bases
 * from the API, saves them, or AirportBases.Empty when the fetch failed, and sends the whole
 * result under the AirportBasesRefreshed key. HasToStartCron, and through negation
 * CronBreakCondition, decide by elapsed time: a crew user with missing or empty local data needs a
 * refresh, and stored data otherwise expires after a number of minutes that depends on IsPro().
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using WelsaLin.Domain.Common.Services;
using WelsaLin.Domain.Common.ValueObject;
using WelsaLin.Services.CronServices.Base;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Services.IServices;

namespace WelsaLin.Services.CronServices.Refreshers
{
    public class RefreshAirportBasesCronService : BaseCronService
    {
        #region Private Properties

        private readonly IManagementUser _managementUser;
        private readonly IMessagingCenterService _messagingCenterService;
        private readonly IConnectionService _connectionService;
        private readonly ICrashlyticsService _crashlyticsService;
        private readonly IConfigurationService _configurationService;
        private readonly IAirportBasesRepository _airportBasesRepository;

        protected override int MinutesToStart => 0;
        protected override int MinutesToCheck => 5;

        #endregion

        #region Constructor

        public RefreshAirportBasesCronService()
        {
            _managementUser = Mvx.IoCProvider.Resolve<IManagementUser>();
            _messagingCenterService = Mvx.IoCProvider.Resolve<IMessagingCenterService>();
            _connectionService = Mvx.IoCProvider.Resolve<IConnectionService>();
            _crashlyticsService = Mvx.IoCProvider.Resolve<ICrashlyticsService>();
            _configurationService = Mvx.IoCProvider.Resolve<IConfigurationService>();
            _airportBasesRepository = Mvx.IoCProvider.Resolve<IAirportBasesRepository>();
        }

        #endregion

        #region Overrided Methods

        protected override async Task CronAction()
        {
            if (!_connectionService.IsConnected())
            {
                return;
            }

            var user = await _managementUser.GetAsync();
            if (user == null)
            {
                return;
            }

            var basesResult = await _airportBasesRepository.GetBasesFromApiAsync();
            if (!basesResult.IsSuccess)
            {
                // Logs the crew id and the first error's stack trace, if there is one.
                _crashlyticsService.LogError(1, $"{GetType().Name}, failed to refresh aircraft for the user {user.CrewData.CrewId}",
                    basesResult.Errors.FirstOrDefault()?.Exception?.StackTrace);
                // A failed fetch still reaches SaveBasesAsync, with AirportBases.Empty, and
                // subscribers get the failed result.
                basesResult.Data = AirportBases.Empty;
            }

            await _airportBasesRepository.SaveBasesAsync(basesResult.Data);
            _messagingCenterService.Send("AirportBasesRefreshed", "AirportBasesRefreshed", basesResult);
        }

        protected override async Task<bool> CronBreakCondition() => !(await HasToStartCron());

        protected override async Task<bool> HasToStartCron()
        {
            var user = await _managementUser.GetAsync();

            if (user == null)
            {
                return false;
            }

            // A user who is not crew never triggers a refresh, whatever the state of the local
            // data.
            if (!user.IsCrew)
            {
                return false;
            }

            var localResult = await _airportBasesRepository.GetBasesFromLocalAsync();

            // A failed read, null data or an empty bases value all count as needing a refresh. The
            // null check has to come before IsEmpty is read.
            if (!localResult.IsSuccess || localResult.Data == null || localResult.Data.IsEmpty)
            {
                return true;
            }

            // When IsPro() is true, the stored MinutesToExpireData sets the lifetime; otherwise a
            // fixed 5 minutes is used.
            var minutesToExpire = _configurationService.IsPro() ? localResult.Data.MinutesToExpireData : 5;
            // Example: LastUpdateUtc of 10:00 with 5 minutes gives 10:05. At 10:03 the data is
            // still fresh and false is returned. At exactly 10:05 or later the strict comparison
            // fails and true is returned.
            if (localResult.Data.LastUpdateUtc.AddMinutes(minutesToExpire) > DateTime.UtcNow)
            {
                return false; // Not expired
            }

            return true;
        }

        #endregion
    }
}
