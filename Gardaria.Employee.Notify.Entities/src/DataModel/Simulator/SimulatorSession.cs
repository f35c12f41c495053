using System;

namespace Gardaria.Employee.Notify.Entities.DataModel.Simulator
{
    /// <summary>
    /// Summary of one simulator session: type, course, device and date.
    /// </summary>
    public class SimulatorSession
    {
        /// <summary>
        /// Session Type
        /// </summary>
        public string SessionType { get; set; }
       
        /// <summary>
        /// Course of the simulator session
        /// </summary>
        public string Course { get; set; }

        /// <summary>
        /// Device where the simulator is being held
        /// </summary>
        public string Simulator { get; set; }

        /// <summary>
        /// Date of simulator
        /// </summary>
        public DateTime SimulatorDate { get; set; }
    }
}
