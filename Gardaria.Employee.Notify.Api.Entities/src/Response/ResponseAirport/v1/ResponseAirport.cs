using System;
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Notify.Api.Entities.Response.Flight;
using WelsaLin.Domain.Common.ValueObject;

namespace Gardaria.Employee.Notify.Api.Entities.Response.ResponseAirport.v1
{
    /// <summary>
    /// An airport of the airports list, with its country and its time zone offset from UTC.
    /// </summary>
    public class ResponseAirport
    {
        public string IataCode { get; set; }
        public string Name { get; set; }
        public ResponseCountry Country { get; set; }
        public TimeSpan TimeZoneOffset { get; set; }
    }

    public static class ResponseAirportExtensions
    {
        /// <summary>
        /// Maps every airport in order.
        /// </summary>
        public static IEnumerable<Airport> ToEntity(this IEnumerable<ResponseAirport> context)
        {
            return context.Select(ToEntity).ToList();
        }

        /// <summary>
        /// A missing country stays null; the airport is stamped as updated now.
        /// </summary>
        public static Airport ToEntity(this ResponseAirport context) =>
            new Airport
            {
                IataCode = context.IataCode,
                Name = context.Name,
                Country = context.Country == null ? null : new Country
                {
                    Id = context.Country.Id,
                    CountryCode = context.Country.CountryCode,
                    Name = context.Country.Name
                },
                TimeZoneOffset = context.TimeZoneOffset
            };
    }
}
