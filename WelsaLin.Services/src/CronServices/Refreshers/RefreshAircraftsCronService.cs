/*
 * Keeps the locally stored aircraft list current by fetching it from the API for a signed-in user.
 * HasToStartCron returns true only for a crew user whose local read fails, returns null or empty
 * data, or whose first stored aircraft reports IsExpired, and CronBreakCondition returns its exact
 * negation. CronAction does nothing when offline or with no user. Otherwise it fetches from the
 * API, saves what it got and broadcasts the whole result under the AircraftsRefreshed key. Every
 * dependency is resolved from the MvvmCross container in the constructor, so each must be
 * registered before an instance is created.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using WelsaLin.CrossCutting;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.Common.Services;
using WelsaLin.Domain.Common.ValueObject;
using WelsaLin.Services.CronServices.Base;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Services.IServices;

namespace WelsaLin.Services.CronServices.Refreshers
{
    public class RefreshAircraftsCronService : BaseCronService
    {
        #region Private Properties
        private readonly IManagementUser _userManagement;
        private readonly IMessagingCenterService _messaging;
        private readonly IConnectionService _connectionService;
        private readonly IAircraftRepository _aircraftsRepository;
        private readonly ICrashlyticsService _crashlyticsService;
        #endregion

        #region Constructor
        public RefreshAircraftsCronService()
        {
            _userManagement = Mvx.IoCProvider.Resolve<IManagementUser>();
            _messaging = Mvx.IoCProvider.Resolve<IMessagingCenterService>();
            _connectionService = Mvx.IoCProvider.Resolve<IConnectionService>();
            _crashlyticsService = Mvx.IoCProvider.Resolve<ICrashlyticsService>();
            _aircraftsRepository = Mvx.IoCProvider.Resolve<IAircraftRepository>();
        }
        #endregion

        #region Overrided Methods
        /// <summary>
        /// These override the base scheduling values: 0 minutes to start and 5 minutes between
        /// checks. How they are applied is up to BaseCronService.
        /// </summary>
        protected override int MinutesToStart => 0;
        protected override int MinutesToCheck => 5;


        protected override async Task CronAction()
        {
            if (!_connectionService.IsConnected())
            {
                return;
            }
            // The user is read again here, separately from HasToStartCron, because the crew id is
            // needed for the error log below.
            Gardaria.Employee.Entities.DataModel.Users.EmployeeUser user = await _userManagement.GetAsync();
            if (user == null)
            {
                return;
            }

            OperationResult<System.Collections.Generic.IEnumerable<Aircraft>> aircraftsResult = await _aircraftsRepository.GetAircraftsFromApiAsync();
            if (!aircraftsResult.IsSuccess)
            {
                // The log includes the crew id and the stack trace of the first error's exception,
                // which becomes null when there is no error or no exception attached.
                this._crashlyticsService.LogError(1, $"{GetType().Name}, failed to refresh aircraft for the user {user.CrewData.CrewId}",
                    aircraftsResult.Errors.FirstOrDefault()?.Exception?.StackTrace);
                // On failure, Data is replaced with an empty sequence, so the save still runs with
                // zero aircraft. Subscribers still get the message, but it carries the failed
                // result, with IsSuccess false.
                aircraftsResult.Data = Enumerable.Empty<Aircraft>();
            }
            await _aircraftsRepository.SaveAircraftsAsync(aircraftsResult.Data);
            this._messaging.Send("AircraftsRefreshed", "AircraftsRefreshed", aircraftsResult);
        }

        protected override async Task<bool> CronBreakCondition() => !(await HasToStartCron());

        protected override async Task<bool> HasToStartCron()
        {
            Gardaria.Employee.Entities.DataModel.Users.EmployeeUser user = await _userManagement.GetAsync();
            if (user == null)
            {
                return false;
            }
            if (!user.IsCrew)
            {
                return false;
            }
            OperationResult<System.Collections.Generic.IEnumerable<Aircraft>> localResult = await _aircraftsRepository.GetAircraftsFromLocalAsync();
            if (!localResult.IsSuccess || localResult.Data.IsNullOrEmpty())
            {
                return true;
            }
            // Only element 0 decides expiry. With three stored aircraft, the IsExpired flags of
            // the second and third are never read.
            return localResult.Data.First().IsExpired;
        }
        #endregion
    }
}
