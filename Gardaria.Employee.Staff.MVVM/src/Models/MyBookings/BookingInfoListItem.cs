/*
 * Turns a travel record, from either ResponseTravelModel or TravelBookingDto, into a read-only row
 * for a bookings list. Each constructor copies the needed values into private fields and then
 * raises change notices for every property. The getters derive display text from those fields with
 * fallbacks, so a missing airport or an unreadable timetable mostly yields an empty or substitute
 * string.
 */
using MvvmCross.ViewModels;
using System;
using Gardaria.Employee.Entities.DataModel.Users;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Entities.Models;
using Gardaria.Employee.Staff.Services.Models;
using Gardaria.Employee.Staff.Travels.Api.Entities.Response;

namespace Gardaria.Employee.Staff.MVVM.Models.MyBookings
{
    public class BookingInfoListItem : MvxNotifyPropertyChanged
    {
        private Guid _travelId;
        private readonly string _pnr;
        private readonly DateTime? _arrivalDate;
        private readonly DateTime _departureDate;
        private readonly AirportModel _origin;
        private readonly AirportModel _destination;
        private readonly string _originDes;
        private readonly string _destinationDes;
        private readonly FlightInfoModel _outboundFlight;

        public Guid Id
        {
            get => _travelId;
        }

        public string PNR
        {
            get => _pnr ?? string.Empty;
        }

        public string FlightDate
        {
            // A cancelled booking shows its arrival date, falling back to the departure date when
            // no arrival date is set; every other status shows the departure date.
            get => DateTimeToDateString(BookingStatus == TravelStatus.FlightCancelled ? _arrivalDate ?? _departureDate : _departureDate);
        }

        public TravelStatus BookingStatus { get; }

        public string OriginAirportName
        {
            get => _origin?.Name ?? string.Empty;
        }

        public string OriginAirportIata
        {
            // Falls back to the plain text kept in _originDes when there is no origin or its Id is
            // null.
            get => _origin?.Id ?? _originDes;
        }

        public string DestinationAirportName
        {
            get => _destination?.Name ?? string.Empty;
        }

        public string DestinationAirportIata
        {
            get => _destination?.Id ?? _destinationDes;
        }

        public TravelType TravelType { get; }
        public FlightType FlightType { get; }

        public string DepartureTime
        {
            get
            {
                // A null Timetable throws inside the try and returns an empty string, while a null
                // _outboundFlight makes the result null.
                try { return _outboundFlight?.Timetable.Split('-')[0].Trim(); } catch { return string.Empty; }
            }
        }

        public string ArrivalTime
        {
            get
            {
                // A timetable with no '-' has no second part, so the index throws and the catch
                // returns an empty string.
                try { return _outboundFlight?.Timetable.Split('-')[1].Trim(); } catch { return string.Empty; }
            }
        }
        public string OriginDisplayText { get; }

        public string DestinationDisplayText { get; }

        /// <summary>
        /// OriginDisplayText and DestinationDisplayText are not set by this constructor, so they
        /// stay null for items built from this type.
        /// </summary>
        public BookingInfoListItem(ResponseTravelModel value)
        {
            _travelId = value.Id;
            _pnr = value.PNR;
            BookingStatus = value.Status;
            _arrivalDate = value.ArrivalDate;
            _departureDate = value.DepartureDate;
            _origin = value.Origin;
            _originDes = value.OriginDes;
            _destination = value.Destination;
            _destinationDes = value.DestinationDes;
            TravelType = value.Type;
            FlightType = value.FlightType;
            _outboundFlight = value.OutboundFlight;
            RaiseAllPropertiesChanged();
        }

        /// <summary>
        /// Id must be a Guid string or Guid.Parse throws; the integer status and type values are
        /// cast straight to the enums. Origin and destination arrive only as text, which is kept
        /// both as the airport name and as the IATA fallback.
        /// </summary>
        public BookingInfoListItem(TravelBookingDto value)
        {
            _travelId = Guid.Parse(value.Id);
            _pnr = value.PNR;
            BookingStatus = (TravelStatus)value.Status;
            _arrivalDate = value.ArrivalDate;
            _departureDate = value.DepartureDate;
            _origin = new AirportModel { Name = value.Origin };
            _originDes = value.Origin;
            _destination = new AirportModel { Name = value.Destination };
            _destinationDes = value.Destination;
            TravelType = (TravelType)value.Type;
            FlightType = (FlightType)value.FlightType;
            _outboundFlight = value.OutboundFlight;
            OriginDisplayText = string.IsNullOrEmpty(value.OriginDisplayText) ? string.Empty : value.OriginDisplayText;
            DestinationDisplayText = string.IsNullOrEmpty(value.DestinationDisplayText) ? string.Empty : value.DestinationDisplayText;
            RaiseAllPropertiesChanged();
        }

        /// <summary>
        /// Builds a short date in the current culture: the abbreviated weekday, the day number, and
        /// the abbreviated month cut to three letters. Dots are removed from the weekday and month,
        /// and their first letters are raised. The year is added only when it differs from the
        /// current year, so a date in this year ends in a trailing space. A month name shorter than
        /// three letters makes Substring throw, and the whole result is then empty.
        /// </summary>
        private string DateTimeToDateString(DateTime date)
        {
            try
            {
                var dayOfWeek = date.ToString("ddd").Replace(".", "");
                var dayOfWeekUpper = char.ToUpper(dayOfWeek[0]) + dayOfWeek.Substring(1);

                var day = date.Day;

                var month = date.ToString("MMM").Replace(".", "");
                var monthUpper = char.ToUpper(month[0]) + month.Substring(1, 2);

                var year = date.Year != DateTime.Now.Year ? date.Year.ToString() : string.Empty;

                return $"{dayOfWeekUpper} {day} {monthUpper} {year}";
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
