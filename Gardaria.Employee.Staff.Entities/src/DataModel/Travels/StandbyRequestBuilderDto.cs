/*
 * Standby travel request being built up and stored locally through BaseEntity and SQLite-Net
 * Extensions. Each complex part (user data, both airports, both flights, passengers and contact
 * data) has a TextBlob property paired with a string column that holds its serialized text; flat
 * fields such as status, dates, flight and travel types and payment in kind are stored directly.
 * ContactData, defined here as well, is the email and phone pair serialized into
 * ContactDataBlobbed.
 */
using SQLiteNetExtensions.Attributes;
using System;
using System.Collections.Generic;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Entities.DataModel.Base;
using Gardaria.Employee.Entities.DataModel.Users;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Entities.Models;

namespace Gardaria.Employee.Staff.Entities.DataModel.Travels
{
    public class StandbyRequestBuilderDto : BaseEntity
    {
        public StandbyRequestBuilderDto()
        {
            // Blob columns start as empty strings instead of null, and Passengers as an empty
            // list, so a new instance has no null text column and a passenger collection that is
            // already there; the other object properties stay null.
            UserDataBlobbed = string.Empty;
            OriginAirportBlobbed = string.Empty;
            DestinationAirportBlobbed = string.Empty;
            OutboundFlightBlobbed = string.Empty;
            InboundFlightBlobbed = string.Empty;
            PassengersBlobbed = string.Empty;
            ContactDataBlobbed = string.Empty;

            Passengers = new List<BeneficiaryModel>();
        }

        public string Number { get; set; }
        public string RequestId { get; set; }
        public TravelStatus Status { get; set; }
        public DateTime CreationDate { get; set; }
        public string Comments { get; set; }
        public string PNR { get; set; }
        public string FlightDepartureTimetable { get; set; }
        public string FlightArrivalTimetable { get; set; }
        public decimal TotalRetribution { get; set; }

        /// <summary>
        /// The serialized text lives in UserDataBlobbed; each TextBlob property below follows the
        /// same pairing, and the name in the attribute must match the column property, or the link
        /// breaks.
        /// </summary>
        [TextBlob("UserDataBlobbed")]
        public UserStaff UserData { get; set; }
        public string UserDataBlobbed { get; set; }

        [TextBlob("OriginAirportBlobbed")]
        public AirportModel OriginAirport { get; set; }
        public string OriginAirportBlobbed { get; set; }

        [TextBlob("DestinationAirportBlobbed")]
        public AirportModel DestinationAirport { get; set; }
        public string DestinationAirportBlobbed { get; set; }

        [TextBlob("OutboundFlightBlobbed")]
        public FlightInfoModel OutboundFlight { get; set; }
        public string OutboundFlightBlobbed { get; set; }

        [TextBlob("InboundFlightBlobbed")]
        public FlightInfoModel InboundFlight { get; set; }
        public string InboundFlightBlobbed { get; set; }

        /// <summary>
        /// Declared as IEnumerable although the constructor stores a List, so callers that add
        /// passengers must hold a List themselves.
        /// </summary>
        [TextBlob("PassengersBlobbed")]
        public IEnumerable<BeneficiaryModel> Passengers { get; set; }
        public string PassengersBlobbed { get; set; }

        [TextBlob("ContactDataBlobbed")]
        public ContactData ContactData { get; set; }
        public string ContactDataBlobbed { get; set; }

        public FlightType FlightType { get; set; }
        public TravelType TravelType { get; set; }
        public DateTime DepartureDate { get; set; }
        /// <summary>
        /// ReturnDate and InboundPaymentInKind are nullable while the departure date and outbound
        /// payment are not.
        /// </summary>
        public DateTime? ReturnDate { get; set; }
        public double? InboundPaymentInKind { get; set; }
        public double OutboundPaymentInKind { get; set; }
        
        public bool IsPrioritary { get; set; }
        public bool IsCollaborationSelected { get; set; }
    }

    /// <summary>
    /// Contact details serialized into ContactDataBlobbed.
    /// </summary>
    public class ContactData
    {
        public string Email { get; set; }
        public string Phone { get; set; }
    }
}
