/*
 * Flight service type code and description, with mappers to the domain FlightServiceType. ToEntity
 * copies both strings, and ToEntities projects a whole sequence.
 */
using System.Collections.Generic;
using System.Linq;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Flight
{
    public class ResponseFlightServiceType
    {
        public string Code { get; set; }
        public string Description { get; set; }
    }

    public static class ResponseFlightServiceTypeExtensions
    {
        /// <summary>
        /// A null sequence returns null rather than throwing. Otherwise the Select is lazy and maps
        /// items when they are enumerated. FillCommonInfo uses only the single-item ToEntity,
        /// guarded by ?.
        /// </summary>
        public static IEnumerable<WelsaLin.Domain.Flights.ValueObject.FlightServiceType> ToEntities(this IEnumerable<ResponseFlightServiceType> context)
        {
            if (context == null)
            {
                return null;
            }

            return context
                .Select(ToEntity);
        }

        public static WelsaLin.Domain.Flights.ValueObject.FlightServiceType ToEntity(this ResponseFlightServiceType context) =>
            new WelsaLin.Domain.Flights.ValueObject.FlightServiceType
            {
                Code = context.Code,
                Description = context.Description
            };
    }
}
