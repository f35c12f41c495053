/*
 * Holds an aircraft's registration, numeric category and equipment codes, seat capacity and type
 * record; FlightExtended stores it as serialized text.
 */
using SQLite;

namespace Gardaria.Employee.Notify.Entities.DataModel.Flight.Base.Aircraft {

    public class Aircraft {

        public string AircraftRegistrationId { get; set; }

        public int Category { get; set; }

        public short Capacity { get; set; }

        public int EquipmentType { get; set; }

        public AircraftType Type { get; set; }
    }
}
