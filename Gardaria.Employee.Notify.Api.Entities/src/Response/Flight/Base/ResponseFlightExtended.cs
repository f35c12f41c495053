/*
 * Extended flight data and its mapping to the domain FlightExtended. ToEntity first lets a subtype
 * mapper, technical or cabin, build the subtype object with its own fields. FillCommonInfo then
 * writes the shared schedule, passenger, airport, carrier, crew and traffic-control data onto that
 * same object. Nested values go through the mappers of their own response types, so null handling
 * differs from field to field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelsaLin.Domain.Flights.ValueObject;
using WelsaLin.Domain.Flights.ValueObject.Base;
using WelsaLin.Domain.Flights.ValueObjects;
using Gardaria.Employee.Notify.Api.Entities.Response.Aircraft;
using Gardaria.Employee.Notify.Api.Entities.Response.Calendar;
using Gardaria.Employee.Notify.Api.Entities.Response.ResponseAirport.v2;

namespace Gardaria.Employee.Notify.Api.Entities.Response.Flight.Base
{
    public class ResponseFlightExtended : ResponseFlightInfo
    {
        public string Arrival { get; set; }
        public ResponseAircraft Aircraft { get; set; }
        public DateTime? ScheduledTimeOfDeparture { get; set; }
        public DateTime? ScheduledTimeOfArrival { get; set; }
        public DateTime? EstimatedTimeOfDeparture { get; set; }
        public DateTime? EstimatedTimeOfArrival { get; set; }
        public DateTime? ActualTimeOfDeparture { get; set; }
        public DateTime? ActualTimeOfArrival { get; set; }
        public ResponsePaxs Paxs { get; set; }
        public string ServiceType { get; set; }
        public ResponseFlightServiceType FlightServiceType { get; set; }
        public bool IsDepartureSchengen { get; set; }
        public bool IsArrivalSchengen { get; set; }
        public bool LandingCards { get; set; }
        public IEnumerable<ResponseFlightLanguages> Languages { get; set; }

        /// <summary>
        /// Kept alongside the nullable TurnAroundTime below. FillCommonInfo copies each into its
        /// own domain field, with no conversion between them.
        /// </summary>
        [Obsolete("Use TurnAroundTime instead")]
        public TimeSpan TurnarroundTime { get; set; }

        public string Comments { get; set; }
        public string ArrivalStand { get; set; }
        public ResponseAirport.v2.ResponseAirport ArrivalAirport { get; set; }
        public ResponseAirport.v2.ResponseAirport DepartureAirport { get; set; }
        public ResponseCarrier Carrier { get; set; }
        public bool IsDepartureInternational { get; set; }
        public bool IsArrivalInternational { get; set; }
        /// <summary>
        /// Each entry is turned into a CrewFlightDetail by ResponseCrewFlightDetail.ToEntity when
        /// the flight is mapped.
        /// </summary>
        public IEnumerable<ResponseCrewFlightDetail> CrewDetails { get; set; }
        public ResponseFlightTrafficControlTime TrafficControlTime { get; set; }
        public bool IsSchengen { get; set; }
        public TimeSpan? BlockTime { get; set; }
        public DateTime? DepartureTimeLimit { get; set; }
        public TimeSpan? TurnAroundTime { get; set; }
    }

    public static class ResponseFlightExtendedExtensions
    {
        /// <summary>
        /// Returns null for a null sequence. The Select is lazy, so the subtype dispatch runs on
        /// enumeration. An element that is a plain ResponseFlightExtended appears in the result as
        /// null rather than being dropped.
        /// </summary>
        public static IEnumerable<FlightExtended> ToEntities(this IEnumerable<ResponseFlightExtended> context)
        {
            if (context == null)
            {
                return null;
            }

            return context
                .Select(ToEntity);
        }

        /// <summary>
        /// Only the technical and cabin subtypes produce an entity. A plain ResponseFlightExtended
        /// leaves flight null, and null is returned.
        /// </summary>
        public static FlightExtended ToEntity(this ResponseFlightExtended context)
        {
            FlightExtended flight = null;

            // Matches on the runtime type and takes the first matching case. Any other type leaves
            // flight null.
            switch (context)
            {
                case ResponseFlightExtendedTechnical technical:
                    flight = technical.ToTechnicalFlight();
                    break;
                case ResponseFlightExtendedCabin cabin:
                    flight = cabin.ToCabinFlight();
                    break;
            }

            // Returns before FillCommonInfo, so an unmapped type never reaches its Paxs and
            // DepartureAirport reads.
            if (flight == null)
            {
                return null;
            }

            // Runs after the subtype mapper, so the shared fields land on the subtype object it
            // returned. The subtype mappers and FillCommonInfo set different fields, so neither
            // overwrites the other.
            FillCommonInfo(context, flight);
            return flight;
        }

        /// <summary>
        /// Mixed null handling: Aircraft, FlightServiceType, Languages, airports and Carrier
        /// tolerate null, and a null CrewDetails gives an empty crew list, but Paxs and
        /// DepartureAirport must be present or this throws.
        /// </summary>
        static void FillCommonInfo(ResponseFlightExtended context, FlightExtended flight)
        {
            // Copying starts with the key fields inherited from ResponseFlightInfo. Scalar and
            // DateTime values are assigned as they are, with no time-zone conversion.
            flight.FlightNumber = context.FlightNumber;
            flight.OperationDate = context.OperationDate;
            flight.LegCode = context.LegCode;
            flight.Departure = context.Departure;
            flight.Arrival = context.Arrival;
            flight.Aircraft = context.Aircraft?.ToEntity();
            flight.FlightServiceType = context.FlightServiceType?.ToEntity();
            flight.ScheduledTimeOfDeparture = context.ScheduledTimeOfDeparture;
            flight.ScheduledTimeOfArrival = context.ScheduledTimeOfArrival;
            flight.EstimatedTimeOfDeparture = context.EstimatedTimeOfDeparture;
            flight.EstimatedTimeOfArrival = context.EstimatedTimeOfArrival;
            flight.ActualTimeOfDeparture = context.ActualTimeOfDeparture;
            flight.ActualTimeOfArrival = context.ActualTimeOfArrival;
            flight.Paxs = context.Paxs.ToEntity();
            flight.IsDepartureSchengen = context.IsDepartureSchengen;
            flight.IsArrivalSchengen = context.IsArrivalSchengen;
            flight.IsSchengen = context.IsSchengen;
            flight.LandingCards = context.LandingCards;
            // Unlike CrewDetails, a null Languages list stays null on the flight instead of
            // becoming empty.
            flight.Languages = context.Languages?.ToEntities()?.ToList();
            flight.TurnarroundTime = context.TurnarroundTime;
            flight.Comments = context.Comments;
            flight.ServiceType = context.ServiceType;
            flight.ArrivalStand = context.ArrivalStand;
            flight.ArrivalAirport = context.ArrivalAirport?.ToEntity();
            flight.DepartureAirport = context.DepartureAirport?.ToEntity();
            flight.Carrier = context.Carrier?.ToEntity();
            flight.IsDepartureInternational = context.IsDepartureInternational;
            flight.IsArrivalInternational = context.IsArrivalInternational;
            // TrafficControlTime itself may be null, because its ToEntity uses ?. on it. The
            // departure airport's TimeZoneOffset, for example +01:00, is handed over as
            // AirportOffSet.
            flight.TrafficControlTime = context.TrafficControlTime.ToEntity(context.DepartureAirport.TimeZoneOffset);
            // ToEntities returns null for a null CrewDetails, so a flight sent without its crew
            // list is mapped from an empty one and gets an empty crew list.
            flight.CrewDetails = (context.CrewDetails ?? Enumerable.Empty<ResponseCrewFlightDetail>()).ToEntities().ToList();
            flight.BlockTime = context.BlockTime;
            flight.DepartureTimeLimit = context.DepartureTimeLimit;
            flight.TurnAroundTime = context.TurnAroundTime;
        }
    }
}
