/*
 * Keeps the locally stored airport list current for a signed-in crew user by filling in the
 * BaseCronService hooks. HasToStartCron checks the user and the expiry of the cached airports to
 * decide whether work is needed, and CronBreakCondition is its negation. CronAction downloads
 * airports, saves them and broadcasts the result. All collaborators are resolved from the
 * MvvmCross container in the constructor, so they must be registered before this class is created.
 */
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Services.IServices;
using WelsaLin.CrossCutting;
using WelsaLin.Domain.Common.Services;
using WelsaLin.Services.CronServices.Base;

namespace WelsaLin.Services.CronServices.Refreshers
{
    public class RefreshAirportsCronService : BaseCronService
    {
        private readonly IManagementUser _userManagement;
        private readonly IMessagingCenterService _messaging;
        private readonly IConnectionService _connectionService;
        private readonly IAirportRepository _airportsRepository;
        private readonly ICrashlyticsService _crashlyticsService;

        public RefreshAirportsCronService()
        {
            _userManagement = Mvx.IoCProvider.Resolve<IManagementUser>();
            _messaging = Mvx.IoCProvider.Resolve<IMessagingCenterService>();
            _connectionService = Mvx.IoCProvider.Resolve<IConnectionService>();
            _airportsRepository = Mvx.IoCProvider.Resolve<IAirportRepository>();
            _crashlyticsService = Mvx.IoCProvider.Resolve<ICrashlyticsService>();
        }

        protected override int MinutesToStart => 0;

        protected override int MinutesToCheck => 5;

        protected override async Task CronAction()
        {
            // When offline or with no user, the run ends without touching local data or sending a
            // message, so subscribers only hear about attempted downloads.
            if (!_connectionService.IsConnected())
            {
                return;
            }

            var user = await _userManagement.GetAsync();
            if (user == null)
            {
                return;
            }

            var airportsResult = await _airportsRepository.GetAirportsFromApiAsync();

            if (!airportsResult.IsSuccess)
            {
                // Only the first error's stack trace is logged; it is null when there are no
                // errors or that error has no exception. Data is then replaced with an empty
                // sequence so the save and broadcast below still run.
                _crashlyticsService.LogError(1,
                        $"{GetType().Name}, failed to refresh airports for the user {user.CrewData.CrewId}",
                        airportsResult.Errors.FirstOrDefault()?.Exception?.StackTrace);

                airportsResult.Data = Enumerable.Empty<Domain.Common.ValueObject.Airport>();
            }

            // Runs after both success and failure, so a failed download saves an empty list. The
            // whole result object is sent, which lets subscribers read IsSuccess and Errors.
            await _airportsRepository.SaveAirportsAsync(airportsResult.Data);
            _messaging.Send("AirportsRefreshed", "AirportsRefreshed", airportsResult);
        }

        protected override async Task<bool> CronBreakCondition()
        {
            // Returns true once no refresh is needed: the user is gone, is not crew, or has cached
            // airports that have not expired.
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

            var airportsResult = await _airportsRepository.GetAirportsFromLocalAsync();

            // A failed or empty local read counts as stale, so a device with no cached airports
            // asks for a refresh on the first check.
            if (!airportsResult.IsSuccess || airportsResult.Data.IsNullOrEmpty())
            {
                return true;
            }

            // Only the first airport's IsExpired flag decides freshness for the whole list.
            return airportsResult.Data.First().IsExpired;
        }
    }
}
