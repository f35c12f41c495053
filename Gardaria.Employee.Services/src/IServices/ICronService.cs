/*
 * Describes a scheduled job set up by two minute counts, an asynchronous break condition and an
 * asynchronous action. It is controlled with Start and Stop and reports through a read-only Active
 * flag.
 */
using System;
using System.Threading.Tasks;

namespace Gardaria.Employee.Services.IServices
{
    public interface ICronService
    {
        int MinutesToStart { get; set; }

        int MinutesToCheck { get; set; }

        Func<Task<bool>> BreakCondition { get; set; }

        Func<Task> ActionToExecute { get; set; }

        bool Active { get; }

        void Start();

        void Stop();
    }
}
