/*
 * Refreshes the cached cabin annual route check sections for a crew user whose active permissions
 * include CARCK, through the BaseCronService hooks. HasToStartCron gates on the user, crew status,
 * that permission and the expiry of the cached sections, and CronBreakCondition inverts it.
 * CronAction downloads the sections, resets the local copy with them and broadcasts the result.
 * Dependencies come from the MvvmCross container at construction, so they must already be
 * registered.
 */
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Services.IServices;
using WelsaLin.CrossCutting;
using WelsaLin.Domain.CabinAnnualRouteCheck.Services;
using WelsaLin.Domain.Permissions.Services;
using WelsaLin.Services.CronServices.Base;

namespace WelsaLin.Services.CronServices.Refreshers
{
    public class RefreshCabinAnualRouteCheckSectionsCronService : BaseCronService
    {
        private readonly IManagementUser _userManagement;
        private readonly IMessagingCenterService _messaging;
        private readonly IConnectionService _connectionService;
        private readonly ICrashlyticsService _crashlyticsService;
        private readonly ICabinAnnualRouteCheckSectionRepository _cabinAnualRouteCheckSectionsRepository;
        private readonly IFunctionalityPermissionRepository _functionalitiesPermissionsRepository;

        public RefreshCabinAnualRouteCheckSectionsCronService()
        {
            _userManagement = Mvx.IoCProvider.Resolve<IManagementUser>();
            _messaging = Mvx.IoCProvider.Resolve<IMessagingCenterService>();
            _connectionService = Mvx.IoCProvider.Resolve<IConnectionService>();
            _crashlyticsService = Mvx.IoCProvider.Resolve<ICrashlyticsService>();
            _functionalitiesPermissionsRepository = Mvx.IoCProvider.Resolve<IFunctionalityPermissionRepository>();
            _cabinAnualRouteCheckSectionsRepository = Mvx.IoCProvider.Resolve<ICabinAnnualRouteCheckSectionRepository>();
        }

        protected override int MinutesToStart => 0;

        protected override int MinutesToCheck => 5;

        protected override async Task CronAction()
        {
            // With no connection or no user, the run stops silently, leaving local sections
            // untouched and sending no message.
            if (!_connectionService.IsConnected())
            {
                return;
            }

            var user = await _userManagement.GetAsync();

            if (user == null)
            {
                return;
            }

            var sectionResult = await _cabinAnualRouteCheckSectionsRepository.GetFromApiAsync();

            if (!sectionResult.IsSuccess)
            {
                // The first error's stack trace is logged, or null when there is no error or no
                // exception. Data then becomes an empty sequence so that the reset below still
                // runs.
                _crashlyticsService.LogError(1,
                        $"{GetType().Name}, failed to refresh flight report questions for the user {user.CrewData.CrewId}",
                        sectionResult.Errors.FirstOrDefault()?.Exception?.StackTrace);

                sectionResult.Data = Enumerable.Empty<Domain.CabinAnnualRouteCheck.ValueObject.Section>();
            }

            // ResetLocalAsync receives either the downloaded sections or, after a failure, an
            // empty sequence. The full result, including IsSuccess and Errors, goes out on the
            // CabinAnnualRouteCheckRefreshed message.
            await _cabinAnualRouteCheckSectionsRepository.ResetLocalAsync(sectionResult.Data);
            _messaging.Send("CabinAnnualRouteCheckRefreshed", "CabinAnnualRouteCheckRefreshed", sectionResult);
        }

        protected override async Task<bool> CronBreakCondition()
        {
            // Because this just negates HasToStartCron, every break check reads the user, the
            // permissions and the local sections again.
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

            // Only users whose locally stored active permissions contain the code CARCK get this
            // refresh. permissions.Data is read without looking at IsSuccess. These permissions
            // are the ones saved by RefreshFunctionalitiesPermissionsCronService.
            if (!permissions.Data.Any(f => f.Code == "CARCK"))
            {
                return false;
            }

            var sectionResult = await _cabinAnualRouteCheckSectionsRepository.GetFromLocalAsync();

            // Local sections that are missing or unreadable count as needing a refresh, so the
            // first check with an empty cache starts the cron.
            if (!sectionResult.IsSuccess || sectionResult.Data.IsNullOrEmpty())
            {
                return true;
            }

            // Expiry is judged from the first cached section alone.
            return sectionResult.Data.First().IsExpired;
        }
    }
}
