/*
 * Describes an aircraft type by a numeric code, an optional AircraftOrder byte and an IATA code.
 */
namespace Gardaria.Employee.Notify.Entities.DataModel.Flight.Base.Aircraft {
    public class AircraftType {

        public short AircraftTypeCode { get; set; }

        public byte? AircraftOrder { get; set; }

        public string IataCode { get; set; }
    }
}
