/*
 * For crew users, rank types are downloaded from the API whenever the local copy is missing, empty
 * or expired, then saved locally and broadcast. HasToStartCron decides whether the cron should
 * start, and CronBreakCondition is its negation, so the cron keeps running while the data is stale
 * and stops once it is fresh or the user is no longer eligible. CronAction stores an empty set
 * when a download fails. That empty set keeps HasToStartCron true, so the failure is retried.
 */
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Services.IServices;
using WelsaLin.Domain.Common.Services;
using WelsaLin.Domain.Common.ValueObject;
using WelsaLin.Services.CronServices.Base;

namespace WelsaLin.Services.CronServices.Refreshers
{
    /// <summary>
    /// Keeps rank types current, and its staleness rule depends on the configuration.
    /// </summary>
    public class RefreshRankTypesCronService : BaseCronService
    {
        private readonly IManagementUser _userManagement;
        private readonly IMessagingCenterService _messaging;
        private readonly IConnectionService _connectionService;
        private readonly ICrashlyticsService _crashlyticsService;
        private readonly IConfigurationService _configurationService;
        private readonly IRankTypesRepository _rankTypesRepository;

        /// <summary>
        /// Every dependency is resolved from the MvvmCross container here, so each interface needs
        /// to be registered before this cron is resolved.
        /// </summary>
        public RefreshRankTypesCronService()
        {
            _userManagement = Mvx.IoCProvider.Resolve<IManagementUser>();
            _messaging = Mvx.IoCProvider.Resolve<IMessagingCenterService>();
            _connectionService = Mvx.IoCProvider.Resolve<IConnectionService>();
            _crashlyticsService = Mvx.IoCProvider.Resolve<ICrashlyticsService>();
            _configurationService = Mvx.IoCProvider.Resolve<IConfigurationService>();
            _rankTypesRepository = Mvx.IoCProvider.Resolve<IRankTypesRepository>();
        }
        protected override int MinutesToStart => 0;
        protected override int MinutesToCheck => 5;

        protected override async Task CronAction()
        {
            // When offline, nothing is saved or sent, so stale data stays stale and HasToStartCron
            // keeps reporting true.
            if (!_connectionService.IsConnected())
            {
                return;
            }

            var user = await _userManagement.GetAsync();
            if (user == null)
            {
                return;
            }

            var rankTypesResult = await _rankTypesRepository.GetRankTypesFromApiAsync();
            if (!rankTypesResult.IsSuccess)
            {
                _crashlyticsService.LogError(1, $"{GetType().Name}, failed to refresh rank for the user {user.CrewData.CrewId}", rankTypesResult.Errors.FirstOrDefault()?.Exception?.StackTrace);
                // Saving this empty set makes the next HasToStartCron call return true, so the
                // cron retries instead of stopping.
                rankTypesResult.Data = RankTypes.Empty;
            }

            await _rankTypesRepository.SaveRankTypesInLocalAsync(rankTypesResult.Data);
            // Listeners get the result even on failure, and its data is then RankTypes.Empty.
            _messaging.Send("RanksRefreshed", "RanksRefreshed", rankTypesResult);
        }

        /// <summary>
        /// The cron keeps running while HasToStartCron is true and stops once it turns false, for
        /// example after a successful save or when the user is no longer crew.
        /// </summary>
        protected override async Task<bool> CronBreakCondition() => !await HasToStartCron();

        protected override async Task<bool> HasToStartCron()
        {
            var user = await _userManagement.GetAsync();
            if (user == null)
            {
                return false;
            }

            // Users who are not crew never get rank types refreshed, so the cron neither starts
            // nor continues for them.
            if (!user.IsCrew)
            {
                return false;
            }

            var rankTypesResult = await _rankTypesRepository.GetRankTypesFromLocalAsync();
            // Missing or empty local data always triggers a refresh, whatever the expiry setting.
            if (!rankTypesResult.IsSuccess || rankTypesResult.Data.IsEmpty)
            {
                return true;
            }

            // Outside Pro the data lasts a fixed 5 minutes. In Pro it lasts the data's own
            // MinutesToExpireData. With LastUpdateUtc at 10:00 and 5 minutes, it is stale from
            // 10:05 on.
            var expirationTime = _configurationService.IsPro() ? rankTypesResult.Data.MinutesToExpireData : 5;
            // Both sides of the comparison are in UTC, so LastUpdateUtc has to be stored as UTC
            // for the expiry to be correct.
            return rankTypesResult.Data.LastUpdateUtc.AddMinutes(expirationTime) <= System.DateTime.UtcNow;
        }
    }
}
