/*
 * Keeps the flight report questions cached locally for a crew user holding the Flight permission,
 * using the BaseCronService hooks. HasToStartCron checks the user, crew status, that permission
 * and whether the stored questions are empty or expired, and CronBreakCondition is its negation.
 * CronAction fetches the questions from the API, saves them and announces the outcome.
 * Collaborators are resolved from the MvvmCross container in the constructor.
 */
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Services.IServices;
using WelsaLin.Domain.FlightReport.Services;
using WelsaLin.Domain.Permissions.Services;
using WelsaLin.Services.CronServices.Base;

namespace WelsaLin.Services.CronServices.Refreshers
{
    public class RefreshFlightReportQuestionsCronService : BaseCronService
    {
        private readonly IManagementUser _userManagement;
        private readonly IMessagingCenterService _messaging;
        private readonly IConnectionService _connectionService;
        private readonly ICrashlyticsService _crashlyticsService;
        private readonly IFlightReportQuestionsRepository _flightReportQuestionsRepository;
        private readonly IFunctionalityPermissionRepository _functionalitiesPermissionsRepository;

        public RefreshFlightReportQuestionsCronService()
        {
            _userManagement = Mvx.IoCProvider.Resolve<IManagementUser>();
            _messaging = Mvx.IoCProvider.Resolve<IMessagingCenterService>();
            _connectionService = Mvx.IoCProvider.Resolve<IConnectionService>();
            _crashlyticsService = Mvx.IoCProvider.Resolve<ICrashlyticsService>();
            _functionalitiesPermissionsRepository = Mvx.IoCProvider.Resolve<IFunctionalityPermissionRepository>();
            _flightReportQuestionsRepository = Mvx.IoCProvider.Resolve<IFlightReportQuestionsRepository>();
        }

        protected override int MinutesToStart => 0;

        protected override int MinutesToCheck => 5;

        protected override async Task CronAction()
        {
            // Runs without a connection or a signed-in user return early, with no save and no
            // broadcast.
            if (!_connectionService.IsConnected())
            {
                return;
            }

            var user = await _userManagement.GetAsync();
            if (user == null)
            {
                return;
            }

            var questionsResult = await _flightReportQuestionsRepository.GetQuestionsFromApiAsync();

            if (!questionsResult.IsSuccess)
            {
                // The first error's stack trace is logged, or null when none is available. The
                // data then falls back to FlightReportQuestions.Empty so the save still receives a
                // value.
                _crashlyticsService.LogError(1,
                        $"{GetType().Name}, failed to refresh flight report questions for the user {user.CrewData.CrewId}",
                        questionsResult.Errors.FirstOrDefault()?.Exception?.StackTrace);

                questionsResult.Data = Domain.FlightReport.ValueObject.Questions.FlightReportQuestions.Empty;
            }


            // After a failure this saves the empty question set, which HasToStartCron later sees
            // through IsEmpty and treats as needing a refresh. The whole result is sent on
            // FlightReportQuestionsRefreshed.
            await _flightReportQuestionsRepository.SaveQuestionsAsync(questionsResult.Data);
            _messaging.Send("FlightReportQuestionsRefreshed", "FlightReportQuestionsRefreshed", questionsResult);
        }

        protected override async Task<bool> CronBreakCondition()
        {
            // Stops the cron when HasToStartCron returns false, so each check reloads the user,
            // the permissions and the local questions.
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

            // Requires the Flight permission code among the locally stored active permissions.
            // IsSuccess of that read is not consulted before Data is used.
            if (!permissions.Data.Any(f => f.Code == "Flight"))
            {
                return false;
            }

            var questionsResult = await _flightReportQuestionsRepository.GetQuestionsFromLocalAsync();

            // An unreadable or empty local question set always starts a refresh.
            if (!questionsResult.IsSuccess || questionsResult.Data.IsEmpty)
            {
                return true;
            }

            // A readable, non-empty set is refreshed only when its IsExpired flag is set.
            return questionsResult.Data.IsExpired;
        }
    }
}
