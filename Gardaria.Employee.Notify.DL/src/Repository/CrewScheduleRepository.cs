/*
 * Treats the stored crew schedules as one set: GetAll reads every schedule with its child rows,
 * and Reset clears the table before writing the given list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.DL.Repository;
using Gardaria.Employee.Notify.DL.IRepository;
using Gardaria.Employee.Notify.Entities.DataModel;

namespace Gardaria.Employee.Notify.DL.Repository
{
    public class CrewScheduleRepository : BaseRepository<CrewSchedule>, ICrewScheduleRepository
    {
        public async Task<IEnumerable<CrewSchedule>> GetAll()
        {
            return await GetAllWithChildrenAsync();
        }

        public async Task Reset(IEnumerable<CrewSchedule> crewCheckIns)
        {
            // Deleting first drops schedules missing from the new list; if the insert then fails,
            // no schedules remain stored.
            await DeleteAllAsync();
            await InsertOrUpdateAllWithChildrenAsync(crewCheckIns);
        }

        public async Task DeleteAll()
        {
            await DeleteAllAsync();
        }
    }
}
