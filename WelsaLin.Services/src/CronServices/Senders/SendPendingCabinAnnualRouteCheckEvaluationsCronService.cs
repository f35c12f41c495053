/*
 * Sends the cabin annual route check evaluations held locally and deletes each one the send
 * accepts. HasToStartCron returns true while the local read succeeds and holds at least one
 * evaluation, and CronBreakCondition is its negation. CronAction needs a connection and a
 * signed-in user, loads every local evaluation and sends them concurrently through
 * SendEvaluationAsync. A successful send creates a user notification, records an analytics success
 * event and deletes that evaluation locally. A failed send is tracked and the evaluation stays in
 * the store, so a later run finds it again. The fields resolve their dependencies from the
 * MvvmCross container when the instance is built.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using WelsaLin.CrossCutting;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.CabinAnnualRouteCheck.Services;
using WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject;
using WelsaLin.Services.CronServices.Base;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Entities.Enums;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.IServices;

namespace WelsaLin.Services.CronServices.Senders
{
    public class SendPendingCabinAnnualRouteCheckEvaluationsCronService : BaseCronService
    {
        #region Fiels
        private readonly ICabinAnnualRouteCheckRepository _cabinAnnualRouteCheckRepository = Mvx.IoCProvider.Resolve<ICabinAnnualRouteCheckRepository>();
        private readonly IConnectionService _connectionService = Mvx.IoCProvider.Resolve<IConnectionService>();
        private readonly IBaseFirebaseAnalyticsService _firebasAnalyticsService = Mvx.IoCProvider.Resolve<IBaseFirebaseAnalyticsService>();
        private readonly IManagementUser _userManagement = Mvx.IoCProvider.Resolve<IManagementUser>();
        private readonly INotificationsService _notificationService = Mvx.IoCProvider.Resolve<INotificationsService>();
        #endregion

        #region Override Methods
        protected override int MinutesToStart => 0;
        protected override int MinutesToCheck => 5;

        protected override async Task CronAction()
        {
            if (!_connectionService.IsConnected())
            {
                return;
            }
            if (await _userManagement.GetAsync() == null)
            {
                return;
            }

            OperationResult<System.Collections.Generic.IEnumerable<CabinAnnualRouteCheckEvaluation>> evaluations = await _cabinAnnualRouteCheckRepository.GetAllFromLocalAsync();
            if (!evaluations.IsSuccess)
            {
                // A failed local read is reported under the same analytics event name used for
                // send failures, and the run ends with nothing sent.
                _firebasAnalyticsService.TrackNotifyErrorEvent("cabin_anual_route_check_save_send_background", evaluations.Errors);
                return;
            }

            // All sends start together and Task.WhenAll awaits them. The OperationResult each one
            // returns is not read here, so a failure for one item shows only through analytics and
            // through that item staying stored.
            await Task.WhenAll(evaluations.Data.Select((evaluation) => SendEvaluationAsync(evaluation)));
        }

        protected override async Task<bool> CronBreakCondition() => !(await HasToStartCron());

        protected override async Task<bool> HasToStartCron()
        {
            // Unlike CronAction, this check needs no connection and no user, so it can report
            // pending work while offline.
            OperationResult<System.Collections.Generic.IEnumerable<CabinAnnualRouteCheckEvaluation>> evaluations = await _cabinAnnualRouteCheckRepository.GetAllFromLocalAsync();

            return evaluations.IsSuccess && !evaluations.Data.IsNullOrEmpty();
        }
        #endregion

        #region Private Methods
        private async Task<OperationResult<bool>> SendEvaluationAsync(CabinAnnualRouteCheckEvaluation evaluation)
        {
            // The notification body is formatted before sending, filling in the flight number and
            // the operation date as dd/MM/yyyy: two-digit day and month, four-digit year.
            string description = string.Format(AppResources.CabinAnnualRouteCheck_Sent_Pending_Evaluation_Body, evaluation.Flight.FlightNumber, evaluation.Flight.OperationDate.ToString("dd/MM/yyyy"));
            OperationResult<CabinAnnualRouteCheckEvaluation> sendExamResult = await _cabinAnnualRouteCheckRepository.SendEvaluationAsync(evaluation);
            if (!sendExamResult.IsSuccess)
            {
                _firebasAnalyticsService.TrackNotifyErrorEvent("cabin_anual_route_check_save_send_background", sendExamResult.Errors);
                // Returning before the delete keeps the evaluation stored locally, so a later run
                // sends it again.
                return OperationResult<bool>.Error(sendExamResult.Errors);
            }
            // The notification is owned by Owner.Employee and typed EvaluationSent. It is created
            // only after a successful send.
            _notificationService.Create(AppResources.CabinAnnualRouteCheck_Sent_Pending_Evaluation_Title,
                description,
                Owner.Employee,
                NotificationType.EvaluationSent);
            _firebasAnalyticsService.TrackNotifySuccessEvent("cabin_anual_route_check_save_send_background");
            // The method returns the delete's result, so an evaluation that was sent but could not
            // be deleted reports an error even though the send succeeded.
            return await _cabinAnnualRouteCheckRepository.DeleteFromLocalAsync(evaluation);
        }
        #endregion
    }
}
