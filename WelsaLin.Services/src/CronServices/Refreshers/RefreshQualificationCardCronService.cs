/*
 * Keeps the locally stored qualification card current for crew users. The job runs while the local
 * card is unreadable, empty or expired, and breaks when that check no longer holds. Each run
 * fetches the card from the API for the user's crew id when online and saves it locally. On a
 * failed fetch it saves an empty card instead and broadcasts nothing.
 */
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Services.IServices;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.QualificationCard.Services;
using WelsaLin.Domain.QualificationCard.ValueObject;
using WelsaLin.Services.CronServices.Base;

namespace WelsaLin.Services.CronServices.Refreshers
{
    public class RefreshQualificationCardCronService : BaseCronService
    {
        private readonly IManagementUser _userManagement;
        private readonly IConnectionService _connectionService;
        private readonly ICrashlyticsService _crashlyticsService;
        private readonly IQualificationCardRepository qualificationCardRepository;

        public RefreshQualificationCardCronService()
        {
            _userManagement = Mvx.IoCProvider.Resolve<IManagementUser>();
            _connectionService = Mvx.IoCProvider.Resolve<IConnectionService>();
            _crashlyticsService = Mvx.IoCProvider.Resolve<ICrashlyticsService>();
            qualificationCardRepository = Mvx.IoCProvider.Resolve<IQualificationCardRepository>();
        }
        /// <summary>
        /// Although declared after the constructor, these values are read by the base constructor
        /// before that constructor body runs.
        /// </summary>
        protected override int MinutesToStart => 0;
        protected override int MinutesToCheck => 5;

        protected override async Task CronAction()
        {
            if (!_connectionService.IsConnected())
            {
                return;
            }

            var user = await _userManagement.GetAsync();
            if (user == null)
            {
                return;
            }

            // The card is requested by the current user's crew id, so a user object with CrewData
            // is assumed here.
            var qualificationCard = await qualificationCardRepository.GetQualificationCardFromApiAsync(user.CrewData.CrewId);
            if (!qualificationCard.IsSuccess)
            {
                // The log records the crew id and the stack trace of the first error, which may be
                // null.
                _crashlyticsService.LogError(1, $"{GetType().Name}, failed to refresh flight report configuration for the user {user.CrewData.CrewId}", qualificationCard.Errors.FirstOrDefault()?.Exception?.StackTrace);
                // QualificationCard.Empty replaces the failed data, so the save below always runs.
                qualificationCard.Data = QualificationCard.Empty;
            }

            await qualificationCardRepository.SaveInLocalAsync(qualificationCard.Data);
        }

        /// <summary>
        /// The job breaks once the user is absent, is not crew, or has a readable, non-empty,
        /// unexpired local card.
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

            var qualificationCard = await qualificationCardRepository.GetQualificationCardFromLocalAsync();
            // Unlike the LineCheck job, no permission code is required; being crew plus a missing,
            // empty or expired local card is enough to run.
            return !qualificationCard.IsSuccess || qualificationCard.Data.IsEmpty || qualificationCard.Data.IsExpired;
        }
    }
}
