/*
 * Base class for periodic background jobs. The constructor resolves an ICronService and gives it
 * the subclass's timing values and its action and break-condition delegates. The start methods
 * return at once if that service is already active. Otherwise they consult HasToStartCron before
 * calling Start, and the waiting variant also runs one action inline first.
 */
using System;
using System.Threading.Tasks;
using MvvmCross;
using Gardaria.Employee.Services.IServices;

namespace WelsaLin.Services.CronServices.Base
{
    public abstract class BaseCronService
    {
        private readonly ICronService _cronService;

        /// <summary>
        /// These overrides are read in the base constructor, before the derived constructor body
        /// runs, so they must not depend on fields the subclass sets.
        /// </summary>
        protected abstract int MinutesToStart { get; }
        protected abstract int MinutesToCheck { get; }

        protected abstract Task CronAction();

        protected abstract Task<bool> CronBreakCondition(); // Any extra conditions to break the task

        protected abstract Task<bool> HasToStartCron(); // Any custom condition to start the task

        protected BaseCronService()
        {
            _cronService = Mvx.IoCProvider.Resolve<ICronService>();
            _cronService.MinutesToCheck = MinutesToCheck;
            _cronService.MinutesToStart = MinutesToStart;
            _cronService.ActionToExecute = CronAction;
            _cronService.BreakCondition = CronBreakCondition;
        }

        /// <summary>
        /// The returned task is not awaited, so the caller continues before the check and start
        /// have finished.
        /// </summary>
        public void StartCronIfNeededAndForget() => StartCronIfNeeded().ConfigureAwait(false);

        public async Task StartCronIfNeeded()
        {
            if (_cronService.Active)
            {
                return;
            }

            if (await HasToStartCron())
            {
                _cronService.Start();
            }
        }

        public async Task StartCronIfNeededAndWaitFirstExecution()
        {
            if (_cronService.Active)
            {
                return;
            }

            if (await HasToStartCron())
            {
                await CronAction();
            }

            // The condition is evaluated again after the inline run, because that run can change
            // what HasToStartCron reports; the scheduler starts only if the job is still needed.
            if (await HasToStartCron())
            {
                _cronService.Start();
            }
        }
    }
}
