/*
 * Declares an async contract returning shared schedule entries for one crew id between a start
 * date and an end date.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Notify.Entities.DataModel;

namespace Gardaria.Employee.Notify.BL.IManagement
{
    public interface IManagementSharedScheduler
    {
        public Task<List<SharedSchedule>> GetCrewScheduleAsync(DateTime dateStart, DateTime dateEnd, int crewId);
    }
}
