/*
 * Refreshes the functionality permissions of a crew user and stores them locally, using the
 * BaseCronService hooks. The other refreshers in this folder read these stored permissions to
 * decide whether they apply, so this service supplies their gating data. HasToStartCron asks for a
 * refresh when the stored list is empty or its first entry has expired, and CronBreakCondition is
 * its negation. CronAction downloads the permissions for the user's crew id, saves them and sends
 * a message with no payload.
 */
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Services.IServices;
using WelsaLin.Domain.Permissions.Services;
using WelsaLin.Services.CronServices.Base;

namespace WelsaLin.Services.CronServices.Refreshers
{
    public class RefreshFunctionalitiesPermissionsCronService : BaseCronService
    {
        private readonly IManagementUser _userManagement;
        private readonly IMessagingCenterService _messaging;
        private readonly IConnectionService _connectionService;
        private readonly ICrashlyticsService _crashlyticsService;
        private readonly IFunctionalityPermissionRepository _functionalitiesPermissionsRepository;

        public RefreshFunctionalitiesPermissionsCronService()
        {
            _userManagement = Mvx.IoCProvider.Resolve<IManagementUser>();
            _messaging = Mvx.IoCProvider.Resolve<IMessagingCenterService>();
            _connectionService = Mvx.IoCProvider.Resolve<IConnectionService>();
            _crashlyticsService = Mvx.IoCProvider.Resolve<ICrashlyticsService>();
            _functionalitiesPermissionsRepository = Mvx.IoCProvider.Resolve<IFunctionalityPermissionRepository>();
        }

        protected override int MinutesToStart => 0;

        protected override int MinutesToCheck => 5;

        protected override async Task CronAction()
        {
            // With no connection or no user, the run returns without saving or messaging.
            if (!_connectionService.IsConnected())
            {
                return;
            }

            var user = await _userManagement.GetAsync();
            if (user == null)
            {
                return;
            }

            // Unlike the other refreshers, CronAction itself checks IsCrew before reading
            // CrewData.CrewId for the API call.
            if(!user.IsCrew)
            {
                return;
            }

            var permissionsResult = await _functionalitiesPermissionsRepository.GetPermissionsFromApiAsync(user.CrewData.CrewId);

            if (!permissionsResult.IsSuccess)
            {
                // This log line also includes the first error's exception message, and both the
                // message and the stack trace are null when no exception exists. Data is then
                // replaced with an empty sequence.
                _crashlyticsService.LogError(1,
                        $"{GetType().Name}, failed to refresh functionalities permissions Api return error for the user {user.CrewData.CrewId} with Message:{permissionsResult.Errors.FirstOrDefault()?.Exception?.Message}",
                        permissionsResult.Errors.FirstOrDefault()?.Exception?.StackTrace);

                permissionsResult.Data = Enumerable.Empty<Domain.Permissions.ValueObject.Functionality>();
            }

            // An empty sequence is saved after a failure. If that replaces the stored set, the
            // other refreshers' permission checks find no matching codes until a later download
            // succeeds.
            await _functionalitiesPermissionsRepository.SaveInLocalAsync(permissionsResult.Data);
            // No result object is attached, so subscribers cannot tell from this message whether
            // the download succeeded.
            _messaging.Send("PermissionsRefreshed", "PermissionsRefreshed");
        }

        protected override async Task<bool> CronBreakCondition()
        {
            // True once the user no longer qualifies or non-expired permissions are stored.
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

            // The result is materialized without checking IsSuccess, so an empty Data and a failed
            // read both reach the empty-list branch.
            var functionalities = (await _functionalitiesPermissionsRepository.GetActivePermissionsFromLocalAsync()).Data.ToList();
            if (!functionalities.Any())
            {
                return true;
            }

            // Only the first functionality's expiry flag decides whether the whole list is
            // refreshed.
            return functionalities.First().IsExpired;
        }
    }
}
