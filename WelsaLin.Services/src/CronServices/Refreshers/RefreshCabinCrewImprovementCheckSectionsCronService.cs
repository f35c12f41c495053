/*
 * Keeps the cabin crew improvement check sections cached on the device for a crew user holding the
 * CCIC permission, using the BaseCronService hooks. HasToStartCron decides whether a refresh is
 * due from the user, crew status, that permission and the expiry of the cached sections, and
 * CronBreakCondition is simply its negation. CronAction pulls the sections from the API, resets
 * the local store with them and broadcasts the outcome. The constructor resolves all collaborators
 * from the MvvmCross container.
 */
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Services.IServices;
using WelsaLin.CrossCutting;
using WelsaLin.Domain.CabinCrewImprovementCheck.Services;
using WelsaLin.Domain.Permissions.Services;
using WelsaLin.Services.CronServices.Base;

namespace WelsaLin.Services.CronServices.Refreshers
{
    public class RefreshCabinCrewImprovementCheckSectionsCronService : BaseCronService
    {
        private readonly IManagementUser _userManagement;
        private readonly IMessagingCenterService _messaging;
        private readonly IConnectionService _connectionService;
        private readonly ICrashlyticsService _crashlyticsService;
        private readonly ICabinCrewImprovementCheckSectionRepository _cabinCrewImprovementCheckSectionsRepository;
        private readonly IFunctionalityPermissionRepository _functionalitiesPermissionsRepository;

        public RefreshCabinCrewImprovementCheckSectionsCronService()
        {
            _userManagement = Mvx.IoCProvider.Resolve<IManagementUser>();
            _messaging = Mvx.IoCProvider.Resolve<IMessagingCenterService>();
            _connectionService = Mvx.IoCProvider.Resolve<IConnectionService>();
            _crashlyticsService = Mvx.IoCProvider.Resolve<ICrashlyticsService>();
            _functionalitiesPermissionsRepository = Mvx.IoCProvider.Resolve<IFunctionalityPermissionRepository>();
            _cabinCrewImprovementCheckSectionsRepository = Mvx.IoCProvider.Resolve<ICabinCrewImprovementCheckSectionRepository>();
        }

        protected override int MinutesToStart => 0;

        protected override int MinutesToCheck => 5;

        protected override async Task CronAction()
        {
            // Offline or signed-out runs return before any download, so nothing is reset and no
            // message is sent.
            if (!_connectionService.IsConnected())
            {
                return;
            }

            var user = await _userManagement.GetAsync();

            if (user == null)
            {
                return;
            }

            var sectionResult = await _cabinCrewImprovementCheckSectionsRepository.GetFromApiAsync();

            if (!sectionResult.IsSuccess)
            {
                // Logs the first error's stack trace, which is null if the error list is empty or
                // carries no exception. It then swaps Data for an empty SectionCcic sequence so
                // the reset still has something to store.
                _crashlyticsService.LogError(1,
                        $"{GetType().Name}, failed to refresh flight report questions for the user {user.CrewData.CrewId}",
                        sectionResult.Errors.FirstOrDefault()?.Exception?.StackTrace);

                sectionResult.Data = Enumerable.Empty<Domain.CabinCrewImprovementCheck.ValueObject.SectionCcic>();
            }

            // The reset happens even after a failed download, using the empty sequence. The
            // unmodified result object, apart from Data, is sent on
            // CabinCrewImprovementCheckRefreshed so listeners can tell success from failure.
            await _cabinCrewImprovementCheckSectionsRepository.ResetLocalAsync(sectionResult.Data);
            _messaging.Send("CabinCrewImprovementCheckRefreshed", "CabinCrewImprovementCheckRefreshed", sectionResult);
        }

        protected override async Task<bool> CronBreakCondition()
        {
            // Ends the cron as soon as HasToStartCron finds nothing to do, for example after a
            // successful reset stores sections that have not expired.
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

            // The refresh applies only when the locally stored active permissions include the code
            // CCIC. The permissions result is used without checking IsSuccess.
            if (!permissions.Data.Any(f => f.Code == "CCIC"))
            {
                return false;
            }

            var sectionResult = await _cabinCrewImprovementCheckSectionsRepository.GetFromLocalAsync();

            // A failed local read and an empty cache are treated alike: both mean the sections
            // must be fetched.
            if (!sectionResult.IsSuccess || sectionResult.Data.IsNullOrEmpty())
            {
                return true;
            }

            // Freshness of the whole set rests on the IsExpired flag of the first section.
            return sectionResult.Data.First().IsExpired;
        }
    }
}
