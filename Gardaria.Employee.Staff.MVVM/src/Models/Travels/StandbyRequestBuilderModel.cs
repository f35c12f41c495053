/*
 * Collects the choices made while building a standby travel request, such as airports, dates,
 * flights, passengers, contact data and payment card, and turns them into the shapes other code
 * sends or stores. GetFlightsRequest feeds a flight search from the route and dates.
 * GetSaveUpdateRequest flattens everything into the save payload. GetBuilderDto copies the data
 * into a DTO, converting nested objects through the ITravelsConverter resolved when the model is
 * created. These methods assume the earlier steps have filled the properties they read.
 */
using MvvmCross;
using Gardaria.Employee.Staff.Converter.IDtoConverter;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Staff.Entities.DataModel.Travels;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Travels.Api.Entities.Request;
using Gardaria.Employee.Staff.Travels.Api.Entities.Response;

namespace Gardaria.Employee.Staff.MVVM.Models.Travels
{
    public class StandbyRequestBuilderModel
    {
        protected readonly ITravelsConverter _travelsConverter;
        public List<BaseStaffViewModel> ViewModels { get; private set; } = new List<BaseStaffViewModel>();
        public List<Gardaria.Employee.Entities.DataModel.CalendarEvent> CalendarEvents { get; set; } = new List<Gardaria.Employee.Entities.DataModel.CalendarEvent>();

        public StandbyRequestBuilderModel()
        {
            // Resolved from the MvvmCross container at construction, so ITravelsConverter must be
            // registered before any instance is created.
            _travelsConverter = Mvx.IoCProvider.Resolve<ITravelsConverter>();
        }

        public string Id { get; set; }

        public bool IsEditingBooking { get; set; }

        public string Number { get; set; }

        public string RequestId { get; set; }

        public TravelStatus Status { get; set; }

        public DateTime CreationDate { get; set; }

        public string Comments { get; set; }

        public string PNR { get; set; }

        public string FlightDepartureTimetable { get; set; }

        public string FlightArrivalTimetable { get; set; }

        public decimal TotalRetribution { get; set; }

        public IEnumerable<BeneficiaryExtended> Passengers { get; set; }
        public ResponseUserDto UserData { get; set; }

        public bool IsPrioritary { get; set; }

        public TravelType TravelType { get; set; }

        public ResponseAirportsDto OriginAirport { get; set; }
        public ResponseAirportsDto DestinationAirport { get; set; }
        public FlightType FlightType { get; set; }
        public DateTime DepartureDate { get; set; }
        public DateTime? ReturnDate { get; set; }

        public BoundFlight OutboundFlight { get; set; }
        public double OutboundPaymentInKind { get; set; }

        public BoundFlight InboundFlight { get; set; }
        public double? InboundPaymentInKind { get; set; }

        public ContactData ContactData { get; set; }

        public PaymentCard Card { get; set; }
        public bool IsCollaborationSelected { get; set; }

        /// <summary>
        /// ReturnDate goes out as ArrivalDate and stays null for a one-way search.
        /// </summary>
        public FlightsRequest GetFlightsRequest()
        {
            return new FlightsRequest
            {
                Origin = OriginAirport,
                Destination = DestinationAirport,
                TravelType = TravelType,
                FlightType = FlightType,
                DepartureDate = DepartureDate,
                ArrivalDate = ReturnDate
            };
        }

        /// <summary>
        /// Dates are sent as "yyyy-MM-dd". OriginAirport, DestinationAirport, OutboundFlight,
        /// Passengers and ContactData are read without null checks and must be set; InboundFlight
        /// may be null, and then no return leg is sent. isDraft picks status "1" with "Borrador" or
        /// "2" with "Enviado", while TempStatus is always "1". TotalPerPax and TotalRetribution
        /// both take OutboundPaymentInKind. Each passenger's age comes from GetAge, and the
        /// passenger type is sent as the enum's integer value and name.
        /// </summary>
        public SaveUpdateRequest GetSaveUpdateRequest(bool isDraft)
        {
            return new SaveUpdateRequest
            {
                DepartureDate = DepartureDate.ToString("yyyy-MM-dd"),
                ReturnDate = ReturnDate == null ? null : ReturnDate.Value.ToString("yyyy-MM-dd"),
                Origin = new Destination
                {
                    Id = OriginAirport.Id,
                    Name = OriginAirport.Name,
                    DisplayText = OriginAirport.DisplayText
                },
                Destination = new Destination
                {
                    Id = DestinationAirport.Id,
                    Name = DestinationAirport.Name,
                    DisplayText = DestinationAirport.DisplayText
                },
                FlightType = FlightType,
                OutboundFlight = new BoundFlightRequest
                {
                    FlightNumber = OutboundFlight.FlightNumber,
                    Departure = OutboundFlight.Departure,
                    Arrival = OutboundFlight.Arrival,
                    Timetable = OutboundFlight.Timetable,
                    Seats = OutboundFlight.Seats,
                    DisplayInfo = OutboundFlight.DisplayInfo,
                    DepartureAirport = OutboundFlight.DepartureAirport,
                    ArrivalAirport = OutboundFlight.ArrivalAirport,
                    PricePerPax = OutboundFlight.PricePerPax
                },
                InboundFlight = InboundFlight != null ? new BoundFlightRequest
                {
                    FlightNumber = InboundFlight.FlightNumber,
                    Departure = InboundFlight.Departure,
                    Arrival = InboundFlight.Arrival,
                    Timetable = InboundFlight.Timetable,
                    Seats = InboundFlight.Seats,
                    DisplayInfo = InboundFlight.DisplayInfo,
                    DepartureAirport = InboundFlight.DepartureAirport,
                    ArrivalAirport = InboundFlight.ArrivalAirport,
                    PricePerPax = InboundFlight.PricePerPax
                } : null,
                Passengers = Passengers.Select(p =>
                    new Passenger
                    {
                        Name = p.Name,
                        Surname = p.Surname,
                        Document = p.Document,
                        Birthday = p.Birthday.ToString("yyyy-MM-dd"),
                        Age = GetAge(p.Birthday),
                        IsNewPassenger = p.IsNewBeneficiary,
                        Type = new PassengerType { Id = (int)p.BeneficiaryType, Name = p.BeneficiaryType.ToString() }
                    }).ToArray(),
                Phone = this.ContactData.Phone,
                Email = this.ContactData.Email,
                TotalPerPax = OutboundPaymentInKind,
                TotalRetribution = OutboundPaymentInKind,
                Status = isDraft ? "1" : "2",
                StatusDes = isDraft ? "Borrador" : "Enviado",
                TempStatus = "1",
                Type = TravelType,
                Card = Card,
                Contribution = IsCollaborationSelected,
                FlightDepartureTimetable = OutboundFlight == null ? string.Empty : OutboundFlight.Timetable,
                FlightArrivalTimetable = InboundFlight == null ? string.Empty : InboundFlight.Timetable
            };
        }

        /// <summary>
        /// Copies the scalar fields as they are and converts the user, airports, flights and
        /// passengers through the converter. ContactData must be non-null. A null Passengers gives
        /// a null sequence; otherwise each beneficiary's Value is converted lazily, only when the
        /// sequence is enumerated.
        /// </summary>
        internal StandbyRequestBuilderDto GetBuilderDto()
        {
            return new StandbyRequestBuilderDto
            {
                Id = Id,
                Number = Number,
                RequestId = RequestId,
                Status = Status,
                CreationDate = CreationDate,
                Comments = Comments,
                PNR = PNR,
                FlightArrivalTimetable = FlightArrivalTimetable,
                FlightDepartureTimetable = FlightDepartureTimetable,
                TotalRetribution = TotalRetribution,
                FlightType = FlightType,
                TravelType = TravelType,
                DepartureDate = DepartureDate,
                ReturnDate = ReturnDate,
                InboundPaymentInKind = InboundPaymentInKind,
                OutboundPaymentInKind = OutboundPaymentInKind,
                IsPrioritary = IsPrioritary,
                IsCollaborationSelected = IsCollaborationSelected,
                ContactData = new Entities.DataModel.Travels.ContactData
                {
                    Email = ContactData.Email,
                    Phone = ContactData.Phone
                },
                UserData = _travelsConverter.ConvertResponseUserDtoToUser(UserData),
                OriginAirport = _travelsConverter.ConvertResponseAirportsDtoToAirportModel(OriginAirport),
                DestinationAirport = _travelsConverter.ConvertResponseAirportsDtoToAirportModel(DestinationAirport),
                OutboundFlight = _travelsConverter.ConvertBoundFlightToFlightInfoModel(OutboundFlight),
                InboundFlight = _travelsConverter.ConvertBoundFlightToFlightInfoModel(InboundFlight),
                Passengers = Passengers?.Select(x => _travelsConverter.ConvertBeneficiaryToBeneficiaryModel(x.Value)),
            };
        }

        /// <summary>
        /// Returns whole years of age as of today: the year difference, minus one when this year's
        /// birthday is still ahead. For example, someone born 30 calendar years ago whose birthday
        /// falls later in the year than today is 29.
        /// </summary>
        private int GetAge(DateTime birthdate)
        {
            var age = DateTime.Today.Year - birthdate.Year;

            if (birthdate > DateTime.Today.AddYears(-age))
                age--;

            return age;
        }
    }

}
