/*
 * Reads the stored Schedule and saves a new calendar through InsertOrUpdate.
 */
using System.Threading.Tasks;
using Gardaria.Employee.Notify.Entities.DataModel.Scheduler.Base;

namespace Gardaria.Employee.Notify.DL.IRepository
{
    public interface ISchedulerRepository
    {
        Task<Schedule> Get();

        Task InsertOrUpdate(Schedule calendar);
    }
}
