/*
 * Declares the simulator report contract; each method is async and wraps its result in an
 * OperationResult.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Notify.Entities.DataModel.Simulator;
using WelsaLin.CrossCutting.ComponentModel;

namespace Gardaria.Employee.Notify.BL.IManagement
{
    public interface IManagementSimulatorReport
    {
        public Task<OperationResult<bool>> SendReportAsync(SimulatorReport report);

        public Task<OperationResult<IEnumerable<Trainee>>> GetTraineesAsync(DateTime date);

        /// <summary>
        /// Takes a Trainee, such as one returned by GetTraineesAsync, and returns that trainee's
        /// simulator report sections.
        /// </summary>
        public Task<OperationResult<IEnumerable<SimulatorReportSection>>> GetSimulatorReportSectionsAsync(Trainee trainee);
    }
}
