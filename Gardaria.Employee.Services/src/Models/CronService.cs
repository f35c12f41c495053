using System;
using System.Threading;
using System.Threading.Tasks;
using Gardaria.Employee.Services.IServices;

namespace Gardaria.Employee.Services.Models
{
    /// <summary>
    /// Runs an async action on a timer until a break condition returns true.
    /// </summary>
    public class CronService : ICronService
    {
        private Timer _timer;

        private int _running;

        /// <summary>
        /// Minutes to start executing the cron action at (fist execution)
        /// </summary>
        public int MinutesToStart { get; set; }

        /// <summary>
        /// Minutes to reexecute the cron action (next executions)
        /// </summary>
        public int MinutesToCheck { get; set; }

        /// <summary>
        /// Returns bool to stop cron service
        /// </summary>
        public Func<Task<bool>> BreakCondition { get; set; }

        /// <summary>
        /// Action to execute by cron
        /// </summary>
        public Func<Task> ActionToExecute { get; set; }

        /// <summary>
        /// True of false if timer exists
        /// </summary>
        public bool Active => (_timer != null);

        /// <summary>
        /// A second Start while active is ignored, so interval changes only take effect after Stop.
        /// </summary>
        public void Start()
        {

            if (!Active)
            {
                // Async void callback: a tick that arrives while the previous one is still running
                // is skipped, and exceptions are caught here.
                _timer = new Timer(async (object state) =>

                {
                    if (Interlocked.Exchange(ref _running, 1) == 1)
                    {
                        return;
                    }

                    try
                    {
                        await ActionToExecute();

                        // The condition is checked after the action, so the action runs at least once.
                        if (await BreakCondition())
                        {
                            Stop();
                        }
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.Debug.WriteLine(ex);
                    }
                    finally
                    {
                        Interlocked.Exchange(ref _running, 0);
                    }
                },
               null,
               TimeSpan.FromMinutes(MinutesToStart),
               TimeSpan.FromMinutes(MinutesToCheck));
            }
        }

        /// <summary>
        /// Stops Cron task
        /// </summary>
        public void Stop()
        {
            _timer?.Dispose();
            _timer = null;
        }
    }
}
