/*
 * Sends the cabin crew improvement check evaluations held locally and deletes each one the send
 * accepts. HasToStartCron reports pending work when the local read succeeds and returns a
 * non-empty collection, and CronBreakCondition negates it. CronAction stops when there is no
 * connection or no signed-in user, reads every stored evaluation and starts one
 * SendEvaluationAsync per item at the same time. A successful send creates a notification, logs
 * analytics success and removes the item locally. A failed send is logged and the item is left in
 * place for a later run. The dependencies come from the MvvmCross container through field
 * initializers, which run when an instance is constructed.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using WelsaLin.CrossCutting;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.CabinCrewImprovementCheck.Services;
using WelsaLin.Domain.CabinCrewImprovementCheck.ValueObject;
using WelsaLin.Services.CronServices.Base;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Entities.Enums;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.IServices;

namespace WelsaLin.Services.CronServices.Senders
{
    public class SendPendingCabinCrewImprovementCheckEvaluationsCronService : BaseCronService
    {
        #region Fiels
        private readonly ICabinCrewImprovementCheckRepository _cabinCrewImprovementCheckRepository = Mvx.IoCProvider.Resolve<ICabinCrewImprovementCheckRepository>();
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

            OperationResult<System.Collections.Generic.IEnumerable<CabinCrewImprovementCheckEvaluation>> evaluations = await _cabinCrewImprovementCheckRepository.GetAllFromLocalAsync();
            if (!evaluations.IsSuccess)
            {
                // When the local read fails, an error event is tracked under this check's own
                // event name and nothing is sent.
                _firebasAnalyticsService.TrackNotifyErrorEvent("cabin_crew_improvement_check_save_send_background", evaluations.Errors);
                return;
            }

            // Task.WhenAll waits for every concurrent send. The per-item results are not examined,
            // so a failed item is seen only in analytics and by staying in the store.
            await Task.WhenAll(evaluations.Data.Select((evaluation) => SendEvaluationAsync(evaluation)));
        }

        protected override async Task<bool> CronBreakCondition() => !(await HasToStartCron());

        protected override async Task<bool> HasToStartCron()
        {
            OperationResult<System.Collections.Generic.IEnumerable<CabinCrewImprovementCheckEvaluation>> evaluations = await _cabinCrewImprovementCheckRepository.GetAllFromLocalAsync();
            // Returns true only when the read succeeds and Data passes both the IsNullOrEmpty and
            // the Any checks. A failed read, null data or an empty collection gives false.
            return (evaluations.IsSuccess && !evaluations.Data.IsNullOrEmpty() && evaluations.Data.Any()) ? true : false;
        }
        #endregion

        #region Private Methods
        private async Task<OperationResult<bool>> SendEvaluationAsync(CabinCrewImprovementCheckEvaluation evaluation)
        {
            // The body is built from the evaluation's FlightKeys and reuses the cabin annual route
            // check body resource, with the date formatted as dd/MM/yyyy.
            string description = string.Format(AppResources.CabinAnnualRouteCheck_Sent_Pending_Evaluation_Body, evaluation.FlightKeys.FlightNumber,
                evaluation.FlightKeys.OperationDate.ToString("dd/MM/yyyy"));
            OperationResult<CabinCrewImprovementCheckEvaluation> sendExamResult = await _cabinCrewImprovementCheckRepository.SendEvaluationAsync(evaluation);
            if (!sendExamResult.IsSuccess)
            {
                _firebasAnalyticsService.TrackNotifyErrorEvent(
                    "cabin_crew_improvement_check_save_send_background",
                    sendExamResult.Errors);

                // The early return skips both the notification and the local delete, so the
                // evaluation is retried on a later run.
                return OperationResult<bool>.Error(sendExamResult.Errors);
            }
            // Both title and body come from the cabin annual route check resources. The
            // notification is created only after the send succeeds.
            _notificationService.Create(
                AppResources.CabinAnnualRouteCheck_Sent_Pending_Evaluation_Title,
                description,
                Owner.Employee,
                NotificationType.EvaluationSent);

            _firebasAnalyticsService.TrackNotifySuccessEvent("cabin_crew_improvement_check_save_send_background");
            // The delete's result becomes the method's result, so a failed delete after a
            // successful send is reported as an error.
            return await _cabinCrewImprovementCheckRepository.DeleteFromLocalAsync(evaluation);
        }
        #endregion
    }
}
