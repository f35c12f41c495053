/*
 * Shows the result of a completed standby purchase, with every value read from the
 * StandbyRequestBuilderModel handed to Prepare. Prepare must run before any property is read,
 * because most getters dereference _inputParameter without a null check. Prepare builds the tax
 * lines and suitcase extras for each leg, then starts analytics tracking on a background task.
 * GetPricePerPax and GetTotalPrice supply both the displayed total and the tracked total. The
 * calendar and navigation overrides pass the same model, or route, to the base-class helpers.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using FluentDateTime;
using MvvmCross.ViewModels;
using Gardaria.Employee.BL;
using Gardaria.Employee.Services.Extensions;
using Gardaria.Employee.Staff.BL;
using Gardaria.Employee.Staff.Entities;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.MVVM.Models;
using Gardaria.Employee.Staff.MVVM.Models.Travels;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;
using Gardaria.Employee.Staff.MVVM.ViewModels.Travels.Booking;
using Gardaria.Employee.Staff.Resources;
using Gardaria.Employee.Staff.Services;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Travels.RequestStandby
{
    public class TravelsConfirmationViewModel : BaseConfirmationViewModel, IMvxViewModel<StandbyRequestBuilderModel>
    {
        /// <summary>
        /// Set only in Prepare, and read by every property and method below.
        /// </summary>
        private StandbyRequestBuilderModel _inputParameter;

        public override string ConfirmationHeader => string.Format(AppResources.Travels_Confirmation_BookingConfirmed, _inputParameter.UserData.Nombre);
        public override string MailSentDisclaimer => string.Format(AppResources.Travels_Confirmation_EmailSended, _inputParameter.ContactData.Email);
        public override bool IsOutboundVisible => true;
        /// <summary>
        /// IsRoundTrip depends on an inbound flight being present, while IsInboundVisible depends
        /// only on FlightType. An InboundOutbound request with no InboundFlight therefore shows the
        /// inbound section with empty or null values.
        /// </summary>
        public bool IsRoundTrip => _inputParameter.InboundFlight != null;
        public override bool IsInboundVisible => _inputParameter.FlightType == FlightType.InboundOutbound;
        public override string OriginAirportName => _inputParameter.OriginAirport.DisplayText;
        public override string OriginAirportIata => _inputParameter.OriginAirport.Id;
        public override string DestinationAirportName => _inputParameter.DestinationAirport.DisplayText;
        public override string DestinationAirportIata => _inputParameter.DestinationAirport.Id;
        public override string OutboundFlightDate => DateTimeToDateString(_inputParameter.OutboundFlight.Departure);
        public override string OutboundFlightNumber => _inputParameter.OutboundFlight.FlightNumber;
        /// <summary>
        /// 'h' is a quoted literal, so a 09:05 departure renders as "09:05h".
        /// </summary>
        public override string OutboundFlightDepartureTime => _inputParameter.OutboundFlight.Departure.ToString("HH:mm'h'");
        public override string OutboundFlightArrivalTime => _inputParameter.OutboundFlight.Arrival.ToString("HH:mm'h'");

        /// <summary>
        /// Duration is converted to a DateTime and only its hour and minute are shown, without zero
        /// padding, so a value converting to 02:05 renders as "2h 5m".
        /// </summary>
        public override string OutboundFlightDuration => _inputParameter.OutboundFlight == null ? string.Empty : Convert.ToDateTime(_inputParameter.OutboundFlight.Duration).ToString("%H'h '%m'm'");

        /// <summary>
        /// The inbound getters use null-conditional access, so they yield empty or null for one-way
        /// requests instead of throwing.
        /// </summary>
        public override string InboundFlightDate => _inputParameter?.InboundFlight?.Departure == null ? string.Empty : DateTimeToDateString(_inputParameter.InboundFlight.Departure);
        public override string InboundFlightNumber => _inputParameter.InboundFlight?.FlightNumber;
        public override string InboundFlightDepartureTime => _inputParameter.InboundFlight?.Departure.ToString("HH:mm'h'");
        public override string InboundFlightArrivalTime => _inputParameter.InboundFlight?.Arrival.ToString("HH:mm'h'");

        public override string InboundFlightDuration => _inputParameter.InboundFlight == null ? string.Empty : Convert.ToDateTime(_inputParameter.InboundFlight.Duration).ToString("%H'h '%m'm'");

        public override string InKindRetributionPerPax => CalculateInKindRetributionPerPax();

        public override string TotalAmount => CalculateTotalAmount();

        public override System.Collections.Generic.IEnumerable<BeneficiaryExtended> Passengers => _inputParameter.Passengers;
        public bool IsBuyStandby => true;

        public override FlightType FlightType => _inputParameter.FlightType;

        /// <summary>
        /// The view model adds itself to the model's ViewModels list before storing the model, so
        /// calling Prepare twice with the same model adds a second entry.
        /// </summary>
        public void Prepare(StandbyRequestBuilderModel parameter)
        {
            parameter.ViewModels.Add(this);
            _inputParameter = parameter;
            IsBuyBooking = true;
            // Counts passengers who are not babies by age on the outbound departure date and
            // prices each at the outbound PricePerPax. With three passengers, one of them a baby,
            // the count is "2".
            RatePaxPrice outboundTaxes = new RatePaxPrice(AppResources.Travels_Confirmation_Taxes, _inputParameter.Passengers.Count(p => BeneficiaryExtended.ConvertAgeToBeneficiaryTypeEnum(p.Birthday, _inputParameter.OutboundFlight.Departure) != BeneficiaryType.Baby).ToString(), _inputParameter.OutboundFlight.PricePerPax);
            RatePaxPrice outboundBabyTaxes = null;
            // The baby line appears when any passenger's stored BeneficiaryType is Baby. Its count
            // is recomputed from Birthday against the outbound departure, and it is priced at the
            // fixed BeneficiaryExtended.BabyPrice.
            if (_inputParameter.Passengers.Any(p => p.BeneficiaryType == BeneficiaryType.Baby))
            {
                outboundBabyTaxes = new RatePaxPrice(AppResources.Travels_Baby_Confirmation_Taxes, _inputParameter.Passengers.Count(p => BeneficiaryExtended.ConvertAgeToBeneficiaryTypeEnum(p.Birthday, _inputParameter.OutboundFlight.Departure) == BeneficiaryType.Baby).ToString(), BeneficiaryExtended.BabyPrice);
            }

            if (outboundBabyTaxes != null)
            {
                OutboundFlightTaxes = new RatePaxPrice[] { outboundTaxes, outboundBabyTaxes };
            }
            else
            {
                OutboundFlightTaxes = new RatePaxPrice[] { outboundTaxes };
            }

            // One suitcase is included per passenger who is not a baby; Price is a resource
            // string, not a computed amount.
            var outboundServiceExtra = new ServiceExtra
            {
                Description = AppResources.Travels_Confirmation_SuitCase_Outbound,
                Price = AppResources.Travels_Confirmation_SuitCase_Price,
                SuitsIncluded = _inputParameter.Passengers.Count(p => BeneficiaryExtended.ConvertAgeToBeneficiaryTypeEnum(p.Birthday, _inputParameter.OutboundFlight.Departure) != BeneficiaryType.Baby).ToString()
            };

            var services = new System.Collections.Generic.List<ServiceExtra> { outboundServiceExtra };

            // The inbound lines follow FlightType rather than the presence of InboundFlight, so a
            // missing inbound flight yields a tax line priced at 0. Ages are still measured
            // against the outbound departure.
            if (IsInboundVisible)
            {
                double inboundPrice = _inputParameter.InboundFlight != null ? _inputParameter.InboundFlight.PricePerPax : 0;
                var inboundTaxes = new RatePaxPrice(AppResources.Travels_Confirmation_Taxes, _inputParameter.Passengers.Count(p => BeneficiaryExtended.ConvertAgeToBeneficiaryTypeEnum(p.Birthday, _inputParameter.OutboundFlight.Departure) != BeneficiaryType.Baby).ToString(), inboundPrice);
                RatePaxPrice inboundBabyTaxes = null;
                if (_inputParameter.Passengers.Any(p => p.BeneficiaryType == BeneficiaryType.Baby))
                {
                    inboundBabyTaxes = new RatePaxPrice(AppResources.Travels_Baby_Confirmation_Taxes, _inputParameter.Passengers.Count(p => BeneficiaryExtended.ConvertAgeToBeneficiaryTypeEnum(p.Birthday, _inputParameter.OutboundFlight.Departure) == BeneficiaryType.Baby).ToString(), BeneficiaryExtended.BabyPrice);
                }

                if (inboundBabyTaxes != null)
                {
                    InboundFlightTaxes = new RatePaxPrice[] { inboundTaxes, inboundBabyTaxes };
                }
                else
                {
                    InboundFlightTaxes = new RatePaxPrice[] { inboundTaxes };
                }
                var inboundServiceExtra = new ServiceExtra()
                {
                    Description = AppResources.Travels_Confirmation_SuitCase_Inbound,
                    Price = AppResources.Travels_Confirmation_SuitCase_Price,
                    SuitsIncluded = _inputParameter.Passengers.Count(p => BeneficiaryExtended.ConvertAgeToBeneficiaryTypeEnum(p.Birthday, _inputParameter.OutboundFlight.Departure) != BeneficiaryType.Baby).ToString()
                };
                services.Add(inboundServiceExtra);
            }
            // Assigned after the optional inbound extra is added, so the list holds one or two
            // entries.
            PurchasedServices = services;

            // The task is not awaited, so Prepare returns without waiting for the analytics calls
            // to finish.
            Task.Run(async () =>
            {

                await TrackStandbyPurchase().ConfigureAwait(false);
            });
        }

        /// <summary>
        /// Each calendar override hands the same input model to its base helper.
        /// </summary>
        protected override async Task AddToCalendarBooking(bool isEdit)
        {
            await BaseAddToCalendarBooking(isEdit, _inputParameter);
        }
        protected async override Task UpdateCalendarEventOcurrences()
        {
            await BaseUpdateCalendarEventOcurrences(_inputParameter);
        }
        protected async override Task DeleteEventFromCalendar()
        {
            await BaseDeleteEventFromCalendar(_inputParameter);
        }

        /// <summary>
        /// Pops back to MainTravelsViewModel first, so the booking list opens above that screen and
        /// not above this confirmation.
        /// </summary>
        protected async override Task GoMyBookings()
        {
            await _navigationService.PopToViewModel<MainTravelsViewModel>();
            await _navigationService.Navigate<BookingListViewModel>();
        }

        protected override string CalculateTotalAmount()
        {
            var totalPrice = GetTotalPrice();
            return string.Format(AppResources.Amount_Euro, totalPrice);
        }

        /// <summary>
        /// The total is the per-passenger fare sum times the passengers who are not babies by age
        /// at outbound departure; BabyPrice is not added. Example: outbound 40 and inbound 35 on an
        /// InboundOutbound request with two adults and one baby gives 75 × 2 = 150. A null
        /// Passengers list yields 0.
        /// </summary>
        private double GetTotalPrice()
        {
            double pricePerPax = GetPricePerPax();

            int totalPax = 0;
            if (_inputParameter.Passengers != null)
            {
                totalPax = _inputParameter.Passengers.Count(b => BeneficiaryExtended.ConvertAgeToBeneficiaryTypeEnum(b.Birthday, _inputParameter.OutboundFlight.Departure) != BeneficiaryType.Baby);
            }
            return pricePerPax * totalPax;
        }

        protected override double GetPricePerPax()
        {
            double pricePerPax = _inputParameter.OutboundFlight.PricePerPax;
            // For round trips a missing InboundFlight adds nothing, as the tax lines in Prepare
            // allow it to be null.
            if (_inputParameter.FlightType == FlightType.InboundOutbound)
            {
                pricePerPax += _inputParameter.InboundFlight?.PricePerPax ?? 0;
            }
            return pricePerPax;
        }

        /// <summary>
        /// Uses the inbound in-kind amount whenever an inbound flight exists, otherwise the
        /// outbound one. The value is per passenger and is not multiplied, and a null amount is
        /// formatted as an empty argument.
        /// </summary>
        protected string CalculateInKindRetributionPerPax()
        {
            double? inKindRetributionPerPax = _inputParameter.InboundFlight != null ? _inputParameter.InboundPaymentInKind : _inputParameter.OutboundPaymentInKind;
            return string.Format(AppResources.Amount_Euro, inKindRetributionPerPax);
        }

        /// <summary>
        /// Sends the same purchase data through two analytics calls. ReturnDate.Value is read only
        /// when IsRoundTrip is true, so one-way requests send "-" and never touch a missing return
        /// date. The passenger count here includes babies, unlike the price total, and dates use
        /// the current culture's month abbreviation.
        /// </summary>
        private async Task TrackStandbyPurchase()
        {
            await TryRun(async () =>
            {
                _managementStaffAnalytics.TrackStandbyPurchaseCompleted(
                UserName,
                _inputParameter.OriginAirport.DisplayText,
                _inputParameter.DestinationAirport.DisplayText,
                _inputParameter.DepartureDate.ToString("dd MMM yyyy"),
                IsRoundTrip ? _inputParameter.ReturnDate.Value.ToString("dd MMM yyyy") : "-",
                System.Enum.GetName(typeof(Gardaria.Employee.Staff.Entities.Enums.TravelType), _inputParameter.TravelType),
                _inputParameter.Card.Type,
                _inputParameter.OutboundPaymentInKind,
                _inputParameter.InboundPaymentInKind.GetValueOrDefault(),
                _inputParameter.Passengers.Count(),
                IsCrew,
                GetTotalPrice()
                );

                _managementStaffAnalytics.TrackStandbyPurchaseCompletedWithPredefinedParams(
                UserName,
                _inputParameter.OriginAirport.DisplayText,
                _inputParameter.DestinationAirport.DisplayText,
                _inputParameter.DepartureDate.ToString("dd MMM yyyy"),
                IsRoundTrip ? _inputParameter.ReturnDate.Value.ToString("dd MMM yyyy") : "-",
                System.Enum.GetName(typeof(Gardaria.Employee.Staff.Entities.Enums.TravelType), _inputParameter.TravelType),
                _inputParameter.Card.Type,
                _inputParameter.OutboundPaymentInKind,
                _inputParameter.InboundPaymentInKind.GetValueOrDefault(),
                _inputParameter.Passengers.Count(),
                IsCrew,
                GetTotalPrice()
                );

                await Task.FromResult(0);
            }, true, true);
        }
    }
}
