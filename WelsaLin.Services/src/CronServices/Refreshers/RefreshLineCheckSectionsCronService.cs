/*
 * Keeps the locally stored LineCheck sections current for crew users who hold an ARCK or EBT
 * permission. HasToStartCron acts as the start gate, and its negation is the break condition. So
 * the job keeps running while the local sections are unreadable, empty or expired, and while the
 * user still qualifies. Each CronAction fetches from the API when online, saves the result (or an
 * empty set on failure) and broadcasts the result.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Services.IServices;
using WelsaLin.Domain.LineCheck.Services;
using WelsaLin.Domain.LineCheck.ValueObject;
using WelsaLin.Domain.Permissions.Services;
using WelsaLin.Services.CronServices.Base;

namespace WelsaLin.Services.CronServices.Refreshers
{
    public class RefreshLineCheckSectionsCronService : BaseCronService
    {
        private readonly IManagementUser _userManagement;
        private readonly IMessagingCenterService _messaging;
        private readonly IConnectionService _connectionService;
        private readonly ICrashlyticsService _crashlyticsService;
        private readonly ILineCheckSectionsRepository _lineCheckSectionsRepository;
        private readonly IFunctionalityPermissionRepository _functionalitiesPermissionsRepository;

        /// <summary>
        /// The job is scheduled to start immediately and then check every 5 minutes.
        /// </summary>
        protected override int MinutesToStart => 0;
        protected override int MinutesToCheck => 5;

        public RefreshLineCheckSectionsCronService()
        {
            _userManagement = Mvx.IoCProvider.Resolve<IManagementUser>();
            _messaging = Mvx.IoCProvider.Resolve<IMessagingCenterService>();
            _connectionService = Mvx.IoCProvider.Resolve<IConnectionService>();
            _crashlyticsService = Mvx.IoCProvider.Resolve<ICrashlyticsService>();
            _lineCheckSectionsRepository = Mvx.IoCProvider.Resolve<ILineCheckSectionsRepository>();
            _functionalitiesPermissionsRepository = Mvx.IoCProvider.Resolve<IFunctionalityPermissionRepository>();
        }

        protected override async Task CronAction()
        {
            // When offline or when no user is present, the run does nothing. The next check is
            // still governed only by the break condition.
            if (!_connectionService.IsConnected())
            {
                return;
            }

            var user = await _userManagement.GetAsync();
            if (user == null)
            {
                return;
            }

            var sectionsResult = await _lineCheckSectionsRepository.GetSectionsFromApiAsync();
            if (!sectionsResult.IsSuccess)
            {
                // The log includes the crew id and the stack trace of the first error. The trace
                // is null when there are no errors or no exception.
                _crashlyticsService.LogError(1, $"{GetType().Name}, failed to refresh LineCheck sections for the user {user.CrewData.CrewId}", sectionsResult.Errors.FirstOrDefault()?.Exception?.StackTrace);
                // On failure, LineCheckSections.Empty is saved in place of the failed data, so the
                // local copy is still overwritten.
                sectionsResult.Data = LineCheckSections.Empty;
            }

            await _lineCheckSectionsRepository.SaveSectionsAsync(sectionsResult.Data);
            // The whole result, including IsSuccess, is sent even after a failed fetch, so
            // listeners can tell whether the refresh worked.
            _messaging.Send("LineCheckSectionsRefreshed", "LineCheckSectionsRefreshed", sectionsResult);
        }

        /// <summary>
        /// The job breaks as soon as HasToStartCron would no longer start it.
        /// </summary>
        protected override async Task<bool> CronBreakCondition() => !await HasToStartCron();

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

            var functionalitiesResult = await _functionalitiesPermissionsRepository.GetActivePermissionsFromLocalAsync();
            // At least one active local permission must have code ARCK or EBT; either code alone
            // is enough.
            if (!functionalitiesResult.Data.Any(f => f.Code == "ARCK" || f.Code == "EBT"))
            {
                return false;
            }

            var sectionsResult = await _lineCheckSectionsRepository.GetSectionsFromLocalAsync();
            // Returns true when the local read failed, the data is empty or the data is expired.
            // For example, expired sections give true and the job keeps running, while fresh
            // non-empty sections give false and the job stops.
            return !sectionsResult.IsSuccess || sectionsResult.Data.IsEmpty || sectionsResult.Data.IsExpired;
        }
    }
}
