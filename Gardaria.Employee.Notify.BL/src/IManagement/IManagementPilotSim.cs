/*
 * Declares an async contract that returns the pilot records for a given date.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Notify.Entities.DataModel;

namespace Gardaria.Employee.Notify.BL.IManagement
{
    public interface IManagementPilotSim
    {
        public Task<List<PilotSim>> GetPilotsAsync(DateTime date);
    }
}
