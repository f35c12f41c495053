/*
 * Aircraft as returned by a service, together with a mapper to the domain Aircraft value object.
 */
using System.Diagnostics.CodeAnalysis;
using WelsaLin.Domain.Common.ValueObject;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Aircraft
{
    [ExcludeFromCodeCoverage]
    public class ResponseAircraft
    {
        public string AircraftRegistrationId { get; set; }
        public int Category { get; set; }
        public short Capacity { get; set; }
        public int EquipmentType { get; set; }
        public ResponseAircraftType Type { get; set; }
    }

    public static class ResponseAircraftExtensions
    {
        /// <summary>
        /// Copies only the registration, the capacity and the type's IATA code, and drops Category,
        /// EquipmentType and the other type fields. A null Type still yields an AircraftType with a
        /// null IataCode, while a null context throws NullReferenceException.
        /// </summary>
        public static WelsaLin.Domain.Common.ValueObject.Aircraft ToEntity(
            this ResponseAircraft context
        ) => new WelsaLin.Domain.Common.ValueObject.Aircraft() {
            Type = new AircraftType()
            {
                IataCode = context.Type?.IataCode
            },
            Capacity = context.Capacity,
            AircraftRegistrationId = context.AircraftRegistrationId
        };

    }
}
