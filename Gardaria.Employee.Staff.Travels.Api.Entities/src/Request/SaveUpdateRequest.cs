/*
 * Models a travel booking payload as JSON: route, passengers, totals, the chosen outbound and
 * inbound flights, dates, payment card and status fields. Destination, BoundFlightRequest and
 * Passenger each add a HashKey bound to $$hashKey, so payloads whose objects carry that key keep
 * it on the model. Dates, timetables and status arrive as plain strings and are not parsed here.
 */
using Newtonsoft.Json;
using System;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Entities.Models;
using Gardaria.Employee.Staff.Travels.Api.Entities.Response;

namespace Gardaria.Employee.Staff.Travels.Api.Entities.Request
{
    public class SaveUpdateRequest
    {
        /// <summary>
        /// A Guid, so an absent Id deserializes as Guid.Empty.
        /// </summary>
        [JsonProperty("Id")]
        public Guid Id { get; set; }

        [JsonProperty("Origin")]
        public Destination Origin { get; set; }

        [JsonProperty("Destination")]
        public Destination Destination { get; set; }

        [JsonProperty("Passengers")]
        public Passenger[] Passengers { get; set; }

        /// <summary>
        /// TotalPerPax and TotalRetribution are double here, while TravelModelRequest keeps
        /// TotalRetribution as decimal, so copying between them needs a conversion.
        /// </summary>
        [JsonProperty("TotalPerPax")]
        public double TotalPerPax { get; set; }

        [JsonProperty("TotalRetribution")]
        public double TotalRetribution { get; set; }

        [JsonProperty("Type")]
        public TravelType Type { get; set; }

        [JsonProperty("FlightType")]
        public FlightType FlightType { get; set; }

        [JsonProperty("Status")]
        public string Status { get; set; }

        [JsonProperty("StatusDes")]
        public string StatusDes { get; set; }

        [JsonProperty("Phone")]
        public string Phone { get; set; }

        [JsonProperty("Email")]
        public string Email { get; set; }

        [JsonProperty("OutboundFlight")]
        public BoundFlightRequest OutboundFlight { get; set; }

        [JsonProperty("InboundFlight")]
        public BoundFlightRequest InboundFlight { get; set; }

        [JsonProperty("DepartureDate")]
        public string DepartureDate { get; set; }

        /// <summary>
        /// Bound to the JSON key ArrivalDate although the property is named ReturnDate; changing
        /// the key stops binding for clients that send ArrivalDate.
        /// </summary>
        [JsonProperty("ArrivalDate")]
        public string ReturnDate { get; set; }

        [JsonProperty("Card")]
        public PaymentCard Card { get; set; }

        [JsonProperty("TempStatus")]
        public string TempStatus { get; set; }

        [JsonProperty("Contribution")]
        public bool Contribution { get; set; }

        [JsonProperty("FlightArrivalTimetable")]
        public string FlightArrivalTimetable { get; set; }

        [JsonProperty("FlightDepartureTimetable")]
        public string FlightDepartureTimetable { get; set; }
    }

    public class Destination : ResponseAirportsDto
    {
        [JsonProperty("$$hashKey")]
        public string HashKey { get; set; }
    }

    public class BoundFlightRequest : BoundFlight
    {
        [JsonProperty("$$hashKey")]
        public string HashKey { get; set; }
    }

    public class Passenger
    {
        [JsonProperty("Name")]
        public string Name { get; set; }

        [JsonProperty("Surname")]
        public string Surname { get; set; }

        [JsonProperty("Document")]
        public string Document { get; set; }

        [JsonProperty("Birthday")]
        public string Birthday { get; set; }

        /// <summary>
        /// Age is a long kept separately from Birthday, which stays an unparsed string.
        /// </summary>
        [JsonProperty("Age")]
        public long Age { get; set; }

        [JsonProperty("Type")]
        public PassengerType Type { get; set; }

        /// <summary>
        /// NullValueHandling.Ignore leaves TypePassenger and IsNewPassenger out of serialized
        /// output when they are null, instead of writing null.
        /// </summary>
        [JsonProperty("TypePassenger", NullValueHandling = NullValueHandling.Ignore)]
        public long? TypePassenger { get; set; }

        [JsonProperty("IsNewPassenger", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsNewPassenger { get; set; }

        [JsonProperty("$$hashKey")]
        public string HashKey { get; set; }
    }

    /// <summary>
    /// Nested object form of the passenger type, with a numeric Id and a Name.
    /// </summary>
    public class PassengerType
    {
        [JsonProperty("Id")]
        public long Id { get; set; }

        [JsonProperty("Name")]
        public string Name { get; set; }
    }

    /// <summary>
    /// Month is text while Year is numeric, so callers must convert each one differently.
    /// </summary>
    public class PaymentCard
    {
        [JsonProperty("Number")]
        public string Number { get; set; }

        [JsonProperty("Type")]
        public string Type { get; set; }

        [JsonProperty("ControlNumber")]
        public string ControlNumber { get; set; }

        [JsonProperty("Month")]
        public string Month { get; set; }

        [JsonProperty("Year")]
        public long Year { get; set; }
    }
}
