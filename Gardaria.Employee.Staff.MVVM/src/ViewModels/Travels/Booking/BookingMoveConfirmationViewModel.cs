/*
 * Shows the confirmation screen after a booking is moved, taking every displayed value from the
 * ResponseTravelModel in the navigation parameter. Prepare must run before any property is read,
 * because nearly every getter reads that model. Prepare also builds the per-leg tax rows and
 * suitcase extras. The total is computed on each read: the outbound price per passenger, plus the
 * inbound price for round trips, times the number of non-infant passengers. GoMyBookings returns
 * to the booking list and sends a refresh message.
 */
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel.Users;
using Gardaria.Employee.Services.Extensions;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.MVVM.Models;
using Gardaria.Employee.Staff.MVVM.Models.MyBookings;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;
using Gardaria.Employee.Staff.Resources;
using Gardaria.Employee.Staff.Travels.Api.Entities.Response;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Travels.Booking
{
    public class BookingMoveConfirmationViewModel : BaseConfirmationViewModel, IMvxViewModel<TravelsSegmentModel>
    {
        private readonly IMessagingCenterService _messaging;
        /// <summary>
        /// Assigned in Prepare and null until then.
        /// </summary>
        private ResponseTravelModel _inputParameter;

        public override string ConfirmationHeader => string.Format(AppResources.Travels_Confirmation_BookingConfirmed, _inputParameter.UserName);
        public bool IsRoundTrip => _inputParameter.InboundFlight != null;
        /// <summary>
        /// Outbound is shown for BOOKING or PENDING, and inbound only for ROUND_TRIP with BOOKING
        /// or PENDING_INBOUND. So a PENDING round trip shows only the outbound leg, and
        /// PENDING_INBOUND shows only the inbound one.
        /// </summary>
        public override bool IsOutboundVisible => this._inputParameter.Status == Entities.Enums.TravelStatus.BOOKING || this._inputParameter.Status == Entities.Enums.TravelStatus.PENDING;
        public override bool IsInboundVisible => this._inputParameter.FlightType == FlightType.ROUND_TRIP && (this._inputParameter.Status == Entities.Enums.TravelStatus.BOOKING || this._inputParameter.Status == Entities.Enums.TravelStatus.PENDING_INBOUND);
        public override string OriginAirportName => _inputParameter.Origin.DisplayText;
        public override string OriginAirportIata => _inputParameter.Origin.Id;
        public override string DestinationAirportName => _inputParameter.Destination.DisplayText;
        public override string DestinationAirportIata => _inputParameter.Destination.Id;
        public override string OutboundFlightDate => this.DateTimeToDateString(this._inputParameter.OutboundFlight.Departure);
        public override string OutboundFlightNumber => _inputParameter.OutboundFlight.FlightNumber ?? String.Empty;
        /// <summary>
        /// Timetable holds departure and arrival separated by a hyphen, e.g. "08:30 - 11:15" gives
        /// "08:30" here and "11:15" below. The outbound versions can return null, while the inbound
        /// ones fall back to an empty string.
        /// </summary>
        public override string OutboundFlightDepartureTime => this._inputParameter.OutboundFlight?.Timetable?.Split('-')[0].Trim();
        public override string OutboundFlightArrivalTime => this._inputParameter.OutboundFlight?.Timetable?.Split('-')[1].Trim();
        public override string OutboundFlightDuration
        {
            get
            {
                var finalTimetable = _inputParameter.OutboundFlight?.Timetable.Split('-');
                if (finalTimetable != null)
                {
                    var departureDate = TimeSpan.Parse(finalTimetable[0].Trim());
                    var arrivalDate = TimeSpan.Parse(finalTimetable[1].Trim());

                    // For an overnight flight such as 22:00 to 01:30, this difference is -20:30.
                    var duration = arrivalDate - departureDate;

                    // Only the Hours component is checked, so a negative span shorter than one
                    // hour passes unchanged. Otherwise the whole days of Arrival minus Departure
                    // are added to the arrival time; with one day, 1.01:30 minus 22:00 gives 3:30.
                    if (duration.Hours < 0 && this._inputParameter.OutboundFlight != null)
                    {
                        duration = arrivalDate.Add(new TimeSpan((this._inputParameter.OutboundFlight.Arrival - this._inputParameter.OutboundFlight.Departure).Days, 0, 0, 0)) - departureDate;
                    }

                    // The custom format prints hours and minutes only, e.g. "3h 30m", with no days
                    // part.
                    return duration.ToString("h\\h\\ m\\m");
                }

                return String.Empty;
            }
        }
        /// <summary>
        /// The inbound date comes from the travel's ArrivalDate rather than from the inbound
        /// flight, and is empty when that is null.
        /// </summary>
        public override string InboundFlightDate => _inputParameter.ArrivalDate != null ? DateTimeToDateString((DateTime)_inputParameter.ArrivalDate) : String.Empty;
        public override string InboundFlightNumber => _inputParameter.InboundFlight?.FlightNumber ?? String.Empty;
        public override string InboundFlightDepartureTime => _inputParameter.InboundFlight?.Timetable?.Split('-')[0].Trim() ?? String.Empty;
        public override string InboundFlightArrivalTime => _inputParameter.InboundFlight?.Timetable?.Split('-')[1].Trim() ?? String.Empty;
        public override string InboundFlightDuration
        {
            get
            {
                // Same calculation as OutboundFlightDuration, applied to the inbound timetable.
                var finalTimetable = this._inputParameter.InboundFlight?.Timetable.Split('-');
                if (finalTimetable != null)
                {
                    var departureDate = TimeSpan.Parse(finalTimetable[0].Trim());
                    var arrivalDate = TimeSpan.Parse(finalTimetable[1].Trim());

                    var duration = arrivalDate - departureDate;

                    if (duration.Hours < 0 && this._inputParameter.InboundFlight != null)
                    {
                        duration = arrivalDate.Add(new TimeSpan((this._inputParameter.InboundFlight.Arrival - this._inputParameter.InboundFlight.Departure).Days, 0, 0, 0)) - departureDate;
                    }

                    return duration.ToString("h\\h\\ m\\m");
                }

                return String.Empty;
            }
        }
        /// <summary>
        /// Recalculated on every read from the current prices and passenger list.
        /// </summary>
        public override string TotalAmount => CalculateTotalAmount();
        public string PNR => _inputParameter.PNR;
        public IEnumerable<BeneficiaryModel>? Passengers => _inputParameter.Passengers;
        public bool IsBuyStandby => false;
        public override FlightType FlightType => _inputParameter.FlightType;

        public BookingMoveConfirmationViewModel() : base()
        {
            // The constructor takes no parameters, so the messaging service is resolved from the
            // MvvmCross IoC container.
            _messaging = MvvmCross.Mvx.IoCProvider.Resolve<IMessagingCenterService>();
        }

        public void Prepare(TravelsSegmentModel parameter)
        {
            // Registers this view model in the segment's list, then stores the travel model before
            // the visibility checks below, which read it.
            parameter.ViewModels.Add(this);
            this._inputParameter = parameter.ResponseTravelModel;
            IsBuyBooking = false;

            List<ServiceExtra> list = new List<ServiceExtra>();
            if (this.IsOutboundVisible)
            {
                // The count is the number of passengers who are not infants on the outbound
                // departure date, e.g. three passengers with one infant gives "2". It is priced at
                // the outbound PricePerPax.
                var Taxes = new RatePaxPrice(AppResources.Travels_Confirmation_Taxes, _inputParameter.Passengers.Count(p => BeneficiaryExtended.ConvertAgeToBeneficiaryTypeEnum(p.Birthday, _inputParameter.OutboundFlight.Departure) != BeneficiaryType.INFANT).ToString(), (double)_inputParameter.OutboundFlight.PricePerPax);
                RatePaxPrice? TaxesBaby = null;

                // The baby row is added when any passenger is an infant today, but its count uses
                // age on the outbound departure date, so the two tests can disagree.
                if (_inputParameter.Passengers.Any(p => BeneficiaryExtended.ConvertAgeToBeneficiaryTypeEnum(p.Birthday, DateTime.Today) == BeneficiaryType.INFANT))
                {
                    TaxesBaby = new RatePaxPrice(AppResources.Travels_Baby_Confirmation_Taxes, _inputParameter.Passengers.Count(p => BeneficiaryExtended.ConvertAgeToBeneficiaryTypeEnum(p.Birthday, _inputParameter.OutboundFlight.Departure) == BeneficiaryType.INFANT).ToString(), BeneficiaryExtended.BabyPrice);
                }

                if (TaxesBaby != null)
                    this.OutboundFlightTaxes = new RatePaxPrice[] { Taxes, TaxesBaby };
                else
                    this.OutboundFlightTaxes = new RatePaxPrice[] { Taxes };

                // One suitcase extra for the leg, with the included count equal to the non-infant
                // count.
                ServiceExtra suitCasesOutboundPrice = new ServiceExtra
                {
                    Description = AppResources.Travels_Confirmation_SuitCase_Outbound,
                    Price = AppResources.Travels_Confirmation_SuitCase_Price,
                    SuitsIncluded = _inputParameter.Passengers.Count(p => BeneficiaryExtended.ConvertAgeToBeneficiaryTypeEnum(p.Birthday, _inputParameter.OutboundFlight.Departure) != BeneficiaryType.INFANT).ToString()
                };
                list.Add(suitCasesOutboundPrice);
            }

            if (this.IsInboundVisible)
            {
                // Falls back to 0 when there is no inbound flight.
                var inboundPriceEmployee = (double)(_inputParameter.InboundFlight != null
                    ? _inputParameter.InboundFlight.PricePerPax
                    : (decimal)0);
                // Ages are still measured at the outbound departure, not the inbound one.
                var Taxes = new RatePaxPrice(AppResources.Travels_Confirmation_Taxes, _inputParameter.Passengers.Count(p => BeneficiaryExtended.ConvertAgeToBeneficiaryTypeEnum(p.Birthday, _inputParameter.OutboundFlight.Departure) != BeneficiaryType.INFANT).ToString(), inboundPriceEmployee);
                RatePaxPrice? TaxesBaby = null;

                if (_inputParameter.Passengers.Any(p => BeneficiaryExtended.ConvertAgeToBeneficiaryTypeEnum(p.Birthday, DateTime.Today) == BeneficiaryType.INFANT))
                {
                    TaxesBaby = new RatePaxPrice(AppResources.Travels_Baby_Confirmation_Taxes, _inputParameter.Passengers.Count(p => BeneficiaryExtended.ConvertAgeToBeneficiaryTypeEnum(p.Birthday, _inputParameter.OutboundFlight.Departure) == BeneficiaryType.INFANT).ToString(), BeneficiaryExtended.BabyPrice);
                }

                if (TaxesBaby != null)
                    this.InboundFlightTaxes = new RatePaxPrice[] { Taxes, TaxesBaby };
                else
                    this.InboundFlightTaxes = new RatePaxPrice[] { Taxes };

                ServiceExtra suitCasesOutboundPrice = new ServiceExtra
                {
                    Description = AppResources.Travels_Confirmation_SuitCase_Inbound,
                    Price = AppResources.Travels_Confirmation_SuitCase_Price,
                    SuitsIncluded = _inputParameter.Passengers.Count(p => BeneficiaryExtended.ConvertAgeToBeneficiaryTypeEnum(p.Birthday, _inputParameter.OutboundFlight.Departure) != BeneficiaryType.INFANT).ToString()
                };
                list.Add(suitCasesOutboundPrice);
            }

            // Holds the outbound extra, then the inbound extra, keeping only legs that are
            // visible; the list is empty when neither is.
            PurchasedServices = list;
        }

        /// <summary>
        /// These calendar operations pass the stored travel model to the base class
        /// implementations.
        /// </summary>
        protected override async Task AddToCalendarBooking(bool isEdit) => await BaseAddToCalendarBooking(isEdit, this._inputParameter);
        protected override async Task UpdateCalendarEventOcurrences() => await BaseUpdateCalendarEventOcurrences(this._inputParameter);
        protected override async Task DeleteEventFromCalendar() => await BaseDeleteEventFromCalendar(this._inputParameter);

        protected override async Task GoMyBookings()
        {
            // Returns to the BookingListViewModel already on the stack, then broadcasts the
            // refresh message so the list reloads.
            await _navigationService.PopToViewModel<BookingListViewModel>();
            _messaging.Send("RefreshMyBookingsCollection", "RefreshMyBookingsCollection");
        }

        protected override string CalculateTotalAmount()
        {
            // Example: a round trip at 50 outbound plus 40 inbound gives 90 per passenger; two
            // non-infants give 180, formatted with Amount_Euro. Infants and the baby price are not
            // included in this total.
            double finalAmount = GetPricePerPax();

            var numPax = 0;

            // With no passenger list the count stays 0, so the total is zero.
            if (_inputParameter.Passengers != null)
            {
                numPax = _inputParameter.Passengers.Count(b => BeneficiaryExtended.ConvertAgeToBeneficiaryTypeEnum(b.Birthday, _inputParameter.OutboundFlight.Departure) != BeneficiaryType.INFANT);
            }

            var div = finalAmount * numPax;
            return string.Format(AppResources.Amount_Euro, div);
        }

        protected override double GetPricePerPax()
        {
            decimal productPrice = _inputParameter.OutboundFlight.PricePerPax;

            // For round trips the inbound price is added, so GetPricePerPax returns the combined
            // per-passenger price for both legs.
            if (this._inputParameter.FlightType == FlightType.ROUND_TRIP)
            {
                productPrice += _inputParameter.InboundFlight.PricePerPax;
            }

            return (double)productPrice;
        }
    }
}
