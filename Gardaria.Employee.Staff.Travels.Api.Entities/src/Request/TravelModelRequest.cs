/*
 * Groups the full state of a travel booking with typed members: TravelStatus, FlightType and
 * TravelType enums, AirportModel endpoints with separate display strings, DateTime dates, flight
 * info models, passengers as a BeneficiaryModel list and a card model. It carries no JSON
 * attributes, so serialized keys use the property names.
 */
using System;
using System.Collections.Generic;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Entities.DataModel.Users;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Entities.Models;

namespace Gardaria.Employee.Staff.Travels.Api.Entities.Request
{
    public class TravelModelRequest
    {
        public Guid Id { get; set; }

        public string Number { get; set; }

        public string User { get; set; }

        public string UserName { get; set; }

        public string EmployeeNumber { get; set; }

        public TravelStatus Status { get; set; }

        public DateTime CreationDate { get; set; }

        public string Phone { get; set; }

        public string OnBehalfOf { get; set; }

        public string Department { get; set; }

        public string Area { get; set; }

        public FlightType FlightType { get; set; }

        public TravelType Type { get; set; }

        public AirportModel Origin { get; set; }

        public string OriginDes { get; set; }

        public AirportModel Destination { get; set; }

        public string DestinationDes { get; set; }

        public DateTime DepartureDate { get; set; }

        /// <summary>
        /// ArrivalDate and both cancel dates are nullable; DepartureDate is a value type and
        /// defaults to DateTime.MinValue when unset.
        /// </summary>
        public DateTime? ArrivalDate { get; set; }

        public DateTime? CancelDepartureDate { get; set; }

        public DateTime? CancelArrivalDate { get; set; }

        public FlightInfoModel OutboundFlight { get; set; }

        public FlightInfoModel InboundFlight { get; set; }

        public bool Contribution { get; set; }

        public List<BeneficiaryModel> Passengers { get; set; }

        public TravelCardModel Card { get; set; }

        public string Comments { get; set; }

        public string PNR { get; set; }

        public string FlightDepartureTimetable { get; set; }

        public string FlightArrivalTimetable { get; set; }

        /// <summary>
        /// A decimal here, unlike the double in SaveUpdateRequest.
        /// </summary>
        public decimal TotalRetribution { get; set; }

        /// <summary>
        /// Initialized to an empty list so callers can add events without a null check; Passengers
        /// has no initializer and starts null.
        /// </summary>
        public List<CalendarEvent> CalendarEvents { get; set; } = new List<CalendarEvent>();
    }
}
