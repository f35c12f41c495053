using System;
using System.Windows.Input;
using Gardaria.Employee.Notify.Entities.DataModel.Flight.Base.Aircraft;

namespace Gardaria.Employee.Notify.Entities.DataModel.Flight.Base
{
    /// <summary>
    /// Interface for an extended flight
    /// </summary>
    public interface IFlightExtended
    {
        /// <summary>
        /// Airport arrival code
        /// </summary>
        string Arrival { get; set; }

        /// <summary>
        /// Aircraft
        /// </summary>
        Aircraft.Aircraft Aircraft { get; set; }

        /// <summary>
        /// Scheduled departure date
        /// </summary>
        DateTime? ScheduledTimeOfDeparture { get; set; }

        /// <summary>
        /// Scheduled arrival date
        /// </summary>
        DateTime? ScheduledTimeOfArrival { get; set; }

        /// <summary>
        /// Estimated departure date
        /// </summary>
        DateTime? EstimatedTimeOfDeparture { get; set; }

        /// <summary>
        /// Estimated arrival date
        /// </summary>
        DateTime? EstimatedTimeOfArrival { get; set; }

        /// <summary>
        /// Actual departure date
        /// </summary>
        DateTime? ActualTimeOfDeparture { get; set; }

        /// <summary>
        /// Actual arrival date
        /// </summary>
        DateTime? ActualTimeOfArrival { get; set; }

        /// <summary>
        /// Flight passengers
        /// </summary>
        Paxs Paxs { get; set; }

        /// <summary>
        /// Indicates if origin is to schengen
        /// </summary>
        bool IsDepartureSchengen { get; set; }

        /// <summary>
        /// Indicates if destination is to schengen
        /// </summary>
        bool IsArrivalSchengen { get; set; }

        /// <summary>
        /// Command for showing SPH dialog
        /// </summary>
        ICommand ShowSphDialog { get; set; }

        /// <summary>
        /// Command for showing Type-Time dialog
        /// </summary>
        ICommand ShowTypeTimeDialog { get; set; }
    }
}
