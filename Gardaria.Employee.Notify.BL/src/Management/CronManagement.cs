/*
 * Provides a base for repeating background jobs. A derived class supplies the check interval, the
 * start delay, the action to run and the stop condition, and the constructor hands all four to the
 * shared cron service. StartCronIfNeededAndForget then starts that service only when it is idle
 * and HasToStartCron agrees.
 */
using Gardaria.Employee.Entities.DataModel.Users;
using Gardaria.Employee.Notify.BL.IManagement;
using Gardaria.Employee.Services.IServices;
using System;
using System.Threading.Tasks;

namespace Gardaria.Employee.Notify.BL.Management
{
    public abstract class CronManagement : ManagementNotifyBase, ICronManagement
    {
        private readonly ICronService _cronService;
        protected abstract int MinutesToCheck { get; }
        protected abstract int MinutesToStart { get; }

        #region Cron Actions

        protected abstract Task CronAction();
        protected abstract Task<bool> CronBreakCondition();
        protected abstract Task<bool> HasToStartCron();

        #endregion Cron Actions


        protected CronManagement(ICronService cronService)
        {
            _cronService = cronService;
            // The abstract properties are read once, here, and copied into the service.
            _cronService.MinutesToCheck = MinutesToCheck;
            _cronService.MinutesToStart = MinutesToStart;
            _cronService.ActionToExecute = CronAction;
            _cronService.BreakCondition = CronBreakCondition;
        }

        /// <summary>
        /// Because this method is async void, callers get no task to await and cannot observe a
        /// failure in HasToStartCron.
        /// </summary>
        public async void StartCronIfNeededAndForget()
        {
            if (_cronService.Active)
                return;
            if (await HasToStartCron())
                _cronService.Start();
        }
    }
}
