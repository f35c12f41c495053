/*
 * Maps base DTOs into the AirportBase and AirportBases value objects, turning each DTO's Id into
 * its string form with ToString.
 */
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Notify.Api.Entities.Response;
using WelsaLin.Domain.Common.ValueObject;

namespace Gardaria.Employee.Notify.Api.Entities.Extensions
{
    public static class AirportBasesExtensions
    {
        public static AirportBase ToEntity(this ResponseBasesDto airportBase)
        {
            return new AirportBase
            {
                Id = airportBase.Id.ToString(),
                BaseName = airportBase.Name,
            };
        }

        public static AirportBases ToEntity(this IEnumerable<ResponseBasesDto> airportBases)
        {
            return new AirportBases
            {
                AirportBaseList = airportBases.Select(b => b.ToEntity()).ToList(),
            };
        }
    }
}
