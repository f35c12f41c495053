using System.Diagnostics.CodeAnalysis;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Aircraft
{
    /// <summary>
    /// Aircraft type nested in ResponseAircraft; ToEntity reads only IataCode.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ResponseAircraftType
    {
        public short AircraftTypeCode { get; set; }
        public string IataCode { get; set; }
        public byte? AircraftOrder { get; set; }
    }
}
