/*
 * Flattens a booking into a single record: route codes with display texts, identity and requester
 * data, enum values as ints, flight, hotel, vehicle and interline details, approval and rejection
 * data, passengers, card and documents. It has the same members, names and types as
 * MisPeticionesResponse.PageData but stands alone, so a member added to one is absent from the
 * other until it is added there too.
 */
using Gardaria.Employee.Entities.DataModel.Users;
using System;
using System.Collections.Generic;
using Gardaria.Employee.Staff.Entities.Models;

namespace Gardaria.Employee.Staff.Travels.Api.Entities.Response
{
    public class TravelBookingDto
    {
        public string Origin { get; set; }
        public string Destination { get; set; }
        public string OriginDisplayText { get; set; }
        public string DestinationDisplayText { get; set; }
        /// <summary>
        /// The booking Id is a string here, while TravelModelRequest uses a Guid, so mapping needs
        /// a conversion such as ToString or Guid.Parse.
        /// </summary>
        public string Id { get; set; }
        public string Number { get; set; }
        public string User { get; set; }
        public string UserName { get; set; }
        public string EmployeeNumber { get; set; }
        /// <summary>
        /// Status, FlightType, Type, TransportType and ServiceType are raw ints; only the first
        /// three have enum counterparts in TravelModelRequest.
        /// </summary>
        public int Status { get; set; }
        public DateTime CreationDate { get; set; }
        public string Phone { get; set; }
        public string OnBehalfOf { get; set; }
        public string Department { get; set; }
        public string Area { get; set; }
        public int FlightType { get; set; }
        public int Type { get; set; }
        public int TransportType { get; set; }
        /// <summary>
        /// DepartureDate is required as a value type, while ArrivalDate and the cancel dates may be
        /// null.
        /// </summary>
        public DateTime DepartureDate { get; set; }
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
        /// A double, while TravelModelRequest and ResponseTravelModel use decimal for
        /// TotalRetribution.
        /// </summary>
        public double TotalRetribution { get; set; }
        public string AprobalUser { get; set; }
        public string AprobalName { get; set; }
        public string OutboundCompany { get; set; }
        public string InboundCompany { get; set; }
        public int ServiceType { get; set; }
        public string HotelCity { get; set; }
        public string HotelAddress { get; set; }
        public string Hotel { get; set; }
        /// <summary>
        /// Hotel dates and check times are unparsed strings.
        /// </summary>
        public string HotelArrivalDate { get; set; }
        public string HotelDepartureDate { get; set; }
        public string HotelCheckIn { get; set; }
        public string HotelCheckout { get; set; }
        public string VehicleCity { get; set; }
        public string VehicleLocation { get; set; }
        public string CommentsHotel { get; set; }
        public string CommentsVehicle { get; set; }
        public string CommentsInterline { get; set; }
        public DateTime? VehiclePickupDate { get; set; }
        public DateTime? VehicleDeliveryDate { get; set; }
        public string VehiclePickupTime { get; set; }
        public string VehicleDeliveryTime { get; set; }
        public string RejectedBy { get; set; }
        public string RejectionComments { get; set; }
        public string Reason { get; set; }
        public string ContactInformation { get; set; }
        public string RelationKind { get; set; }
        public bool OngoingRelation { get; set; }
        /// <summary>
        /// Elements deserialize as untyped Json.NET values because the list element type is object.
        /// </summary>
        public List<object> Documents { get; set; }
    }
}
