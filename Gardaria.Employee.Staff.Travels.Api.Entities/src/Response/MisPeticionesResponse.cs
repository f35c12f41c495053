/*
 * Returns one page of a paged travel list: CurrentPage holds the rows, and TotalCount and
 * TotalPages describe the full result. PageData flattens a booking into plain types, with enums
 * exposed as ints, the Id as a string and nested flight, passenger and card models kept as
 * objects. It also adds approval, hotel, vehicle, rejection and document fields. Its members match
 * TravelBookingDto one for one, so a member added to one is absent from the other until it is
 * added there too.
 */
using System;
using System.Collections.Generic;
using Gardaria.Employee.Entities.DataModel.Users;
using Gardaria.Employee.Staff.Entities.Models;

namespace Gardaria.Employee.Staff.Travels.Api.Entities.Response
{
    public class MisPeticionesResponse
    {
        /// <summary>
        /// Has no initializer, so it stays null unless the producer sets it.
        /// </summary>
        public List<PageData> CurrentPage { get; set; }
        public int TotalCount { get; set; }
        /// <summary>
        /// Not computed from TotalCount here; for example, with TotalCount 45 and a page size of 20
        /// the producer must set 3 itself.
        /// </summary>
        public int TotalPages { get; set; }

        public class PageData
        {
            public string Origin { get; set; }
            public string Destination { get; set; }
            public string OriginDisplayText { get; set; }
            public string DestinationDisplayText { get; set; }
            public string Id { get; set; }
            public string Number { get; set; }
            public string User { get; set; }
            public string UserName { get; set; }
            public string EmployeeNumber { get; set; }
            /// <summary>
            /// Status, FlightType and Type hold enum values as raw ints, so the numbers must match
            /// the TravelStatus, FlightType and TravelType definitions used by TravelModelRequest.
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
            /// A double, while TravelModelRequest uses decimal for the same total.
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
            /// Hotel dates and times and the vehicle times are strings, while the vehicle pickup
            /// and delivery dates are nullable DateTime values.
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
            /// Typed as object, so Json.NET fills it with untyped JSON values rather than a typed
            /// model.
            /// </summary>
            public List<object> Documents { get; set; }
        }
    }
}
