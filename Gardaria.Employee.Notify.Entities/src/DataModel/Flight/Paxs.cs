/*
 * Passenger counts for a flight as plain integers; nothing here computes TotalPassengers or checks
 * it against the other counts.
 */
namespace Gardaria.Employee.Notify.Entities.DataModel.Flight
{
    public class Paxs
    {
        #region [ prop ]

        public int TotalPassengers { get; set; }

        public int Expected { get; set; }

        public int Men { get; set; }

        public int Women { get; set; }

        public int Children { get; set; }

        public int Baby { get; set; }

        public int StandBy { get; set; }

        public int OtherPassengers { get; set; }
        #endregion
    }
}
