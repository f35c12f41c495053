/*
 * Reads all stored crew schedule entries, accepts a new set through Reset, and can delete every
 * entry.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Notify.Entities.DataModel;

namespace Gardaria.Employee.Notify.DL.IRepository
{
    public interface ICrewScheduleRepository
    {
        Task<IEnumerable<CrewSchedule>> GetAll();

        Task Reset(IEnumerable<CrewSchedule> deferredAirCrafts);

        Task DeleteAll();
    }
}
