using System;
using Gardaria.Employee.Notify.Api.Entities.Response.Flight;
using WelsaLin.Domain.Common.ValueObject;

namespace Gardaria.Employee.Notify.Api.Entities.Response.ResponseAirport.v2
{
    /// <summary>
    /// Departure or arrival airport of a flight; TimeZoneOffset gives the airport's local times
    /// from UTC ones.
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
        /// A missing country stays null.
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
