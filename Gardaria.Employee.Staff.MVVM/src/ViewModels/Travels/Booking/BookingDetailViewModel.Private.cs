/*
 * Private helpers behind the booking detail screen. They format flight dates, price the booking
 * and its per-leg refunds, decide whether the cancel and move buttons show, and run the cancel and
 * move flows. All of them read the booking model held in InputParameter and its backing field
 * _inputParameter. Cancelling writes the chosen status into that model, sends it to the travels
 * service, records analytics, then closes the screen. Moving wraps the model in a segment model
 * and opens the outbound or inbound move screen, depending on the move type and which leg is
 * already refunded. After each load, RaiseViewmodelPropertiesChanged tells the view that every
 * derived value may have changed.
 */
using FluentDateTime;
using System;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.MVVM.Models;
using Gardaria.Employee.Staff.MVVM.Models.MyBookings;
using Gardaria.Employee.Staff.MVVM.Models.Travels;
using Gardaria.Employee.Staff.MVVM.Utils;
using Gardaria.Employee.Staff.Travels.Api.Entities.Request;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Travels.Booking
{
    public partial class BookingDetailViewModel
    {
        /// <summary>
        /// Produces, for example, "Mon 5 Jan" for the current year, or "Mon 5 Jan 2026" otherwise;
        /// dots some cultures add to abbreviations are removed.
        /// </summary>
        private string DateTimeToDateString(DateTime? date)
        {
            // Everything runs inside the try, so an empty day abbreviation (from indexing
            // dayOfWeek[0]) is also caught, logged and turned into an empty string.
            try
            {
                // A null date skips straight to the empty-string return without logging anything.
                if (date.HasValue)
                {
                    var dayOfWeek = date?.ToString("ddd").Replace(".", "");
                    // Only the first letter is upper-cased and the rest stays as the culture gives
                    // it, so "lun" becomes "Lun".
                    var dayOfWeekCapital = char.ToUpper(dayOfWeek[0]) + dayOfWeek.Substring(1);
                    var day = date?.Day;
                    var monthName = date?.ToString("MMM").Replace(".", "");
                    // Keeps at most three letters of the month. Names shorter than three
                    // characters throw, and the catch below logs it and returns an empty string.
                    var monthNameCapital = char.ToUpper(monthName[0]) + monthName.Substring(1,2);
                    // The year is compared with DateTime.Now, so the same date can be shown with
                    // or without its year depending on when the screen is opened.
                    var year = date?.Year == DateTime.Now.Year ? string.Empty : date?.Year.ToString();

                    return $"{dayOfWeekCapital} {day} {monthNameCapital} {year}";
                }
            }
            catch (Exception ex)
            {
                _loggerService.SaveException(ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// The price per passenger is summed over the legs, outbound plus inbound on round trips,
        /// then multiplied by non-infant passengers. Example: 40 + 35 with 3 passengers, one an
        /// infant, gives 75 × 2 = 150.
        /// </summary>
        private decimal CalculateTotalAmount()
        {
            // A missing model or outbound flight counts as a price of 0 instead of throwing.
            var totalAmount = InputParameter?.OutboundFlight?.PricePerPax ?? 0;

            // One-way trips ignore any inbound price, even when an inbound flight is present.
            if (InputParameter?.FlightType == FlightType.RoundTrip)
            {
                totalAmount += InputParameter?.InboundFlight?.PricePerPax ?? 0;
            }

            // Age is judged at the outbound departure date, so a passenger's infant status does
            // not change between legs. This line dereferences the outbound flight without a null
            // check.
            var numberAdults = InputParameter?.Passengers is not null ? InputParameter.Passengers.Count(b => BeneficiaryExtended.ConvertAgeToBeneficiaryTypeEnum(b.Birthday, _inputParameter.OutboundFlight.Departure) != BeneficiaryType.Infant) : 0;

            // With no passenger list the count is 0, so the total is 0 whatever the leg prices
            // are.
            return totalAmount * numberAdults;
        }

        /// <summary>
        /// Refund for a single leg: that leg's price multiplied by non-infant passengers. Any
        /// status other than RefundedOutbound is priced as the inbound leg.
        /// </summary>
        private decimal CalculatePartialRefund(TravelStatus statusEnum)
        {
            // Example: RefundedInbound, an inbound price of 35 and two non-infant passengers give
            // 35 × 2 = 70.
            var totalAmount = statusEnum == TravelStatus.RefundedOutbound ? InputParameter?.OutboundFlight?.PricePerPax ?? 0 : InputParameter?.InboundFlight?.PricePerPax ?? 0;
            // Even for an inbound refund, infant status is judged at the outbound departure, the
            // same as in CalculateTotalAmount.
            var numberAdults = InputParameter?.Passengers is not null ? InputParameter.Passengers.Count(b => BeneficiaryExtended.ConvertAgeToBeneficiaryTypeEnum(b.Birthday, _inputParameter.OutboundFlight.Departure) != BeneficiaryType.Infant) : 0;

            return totalAmount * numberAdults;
        }
		
		/// <summary>
		/// Backs IsCancelBookingVisible. It is true when the leg that decides departs less than a
		/// year ago or in the future, but not today. A departure yesterday shows the button, one
		/// today hides it, and one thirteen months ago hides it.
		/// </summary>
		private bool IsVisibleCancelButton()
        {
            try
            {
                // The inbound leg is checked only when there is no outbound flight; with an
                // outbound present, its date alone decides.
                if ((_inputParameter?.OutboundFlight) != null)
                {
                    if (_inputParameter?.OutboundFlight.Departure.Date >= DateTime.Today.Date.AddYears(-1))
                    {
                        if (_inputParameter?.OutboundFlight.Departure.Date != DateTime.Today.Date)
                        {
                            return true;
                        }
                    }
                }
                else if ((_inputParameter?.InboundFlight) != null)
                {
                    if (_inputParameter?.InboundFlight?.Departure.Date >= DateTime.Today.Date.AddYears(-1))
                    {
                        if (_inputParameter?.InboundFlight?.Departure.Date != DateTime.Today.Date)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            catch (Exception)
            {
                // Any exception, such as a missing model, hides the button instead of failing the
                // binding.
                return false;
            }
        }

        /// <summary>
        /// Backs IsMoveBookingVisible. As with cancel, the outbound leg decides whenever it exists,
        /// and the inbound leg is checked only without one.
        /// </summary>
        private bool IsVisibleMoveButton()
        {
            try
            {
                if ((_inputParameter?.OutboundFlight) != null)
                {
                    // Moving is allowed from today onward, unlike cancel, which excludes today.
                    if ((_inputParameter?.OutboundFlight.Departure.Date >= DateTime.Today.Date))
                    {
                        return true;
                    }
                }

                else if ((_inputParameter?.InboundFlight) != null)
                {
                    if ((_inputParameter?.InboundFlight?.Departure.Date >= DateTime.Today.Date))
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception)
            {
                // Any failure while reading the model hides the move button.
                return false;
            }
        }

        /// <summary>
        /// The three calendar overrides pass the booking as it stands at call time to the base
        /// class helpers, so they must run after a load has set InputParameter.
        /// </summary>
        protected async override Task AddToCalendarBooking(bool isEdit)
        {
            await BaseAddToCalendarBooking(isEdit, InputParameter);
        }

        protected async override Task UpdateCalendarEventOcurrences()
        {
            await BaseUpdateCalendarEventOcurrences(InputParameter);
        }

        protected async override Task DeleteEventFromCalendar()
        {
            await BaseDeleteEventFromCalendar(InputParameter);
        }

        protected async Task CancelBooking(TravelStatus statusEnum)
        {
            // When the API operation is not allowed, nothing runs, including the refresh message
            // below.
            if (CanPerformApiOperation(true))
            {
                await TryRun(async () =>
                {
                    // The status is set on the shared model before the request is built, because
                    // the converter reads it to tell the service which cancel kind is meant; the
                    // change stays even if the call fails.
                    InputParameter.Status = statusEnum;
                    // The request is built from the whole model, not only the status, so any other
                    // change already made to InputParameter goes out too.
                    var requestObject = _travelsConverter.GetTravelDetailFromDto(InputParameter);
                    // If this call throws, the rest of the lambda, including analytics, the
                    // refresh flag and the close, does not run.
                    await _managementTravels.CancelBooking(requestObject);
                    if(statusEnum == TravelStatus.TotalCanceled)
                    {
                        // For round trips ArrivalDate.Value is assumed present. The total cancel
                        // reports the full amount, while partial cancels report only the refunded
                        // leg.
                        await Task.Run(() => _managementStaffAnalytics.TrackStandbyRefundWithPredefinedParams(UserName, requestObject.Origin.DisplayText, requestObject.Destination.DisplayText, requestObject.DepartureDate.ToString("dd MMM yyyy"), IsRoundTrip ? requestObject.ArrivalDate.Value.ToString("dd MMM yyyy") : "-", Enum.GetName(typeof(TravelType), requestObject.Type), _inputParameter.Passengers.Count, IsCrew, (double) CalculateTotalAmount())).ConfigureAwait(false);
                    }
                    else
                    {
                        // The passenger count sent includes infants, while the refunded amount
                        // excludes them.
                        await Task.Run(() => _managementStaffAnalytics.TrackStandbyRefundWithPredefinedParams(UserName, requestObject.Origin.DisplayText, requestObject.Destination.DisplayText, requestObject.DepartureDate.ToString("dd MMM yyyy"), IsRoundTrip ? requestObject.ArrivalDate.Value.ToString("dd MMM yyyy") : "-", Enum.GetName(typeof(TravelType), requestObject.Type), _inputParameter.Passengers.Count, IsCrew, (double) CalculatePartialRefund(statusEnum))).ConfigureAwait(false);
                    }                    
                    // Set before closing so the previous screen reloads its bookings.
                    Results.NeedToRefreshBookings = true;
                    // DoCloseAsync closes the screen only once, however many paths ask for it.
                    await DoCloseAsync();
                });

                // Sent outside TryRun, so it goes out even when the cancel failed.
                _messaging.Send("RefreshMyBookingsCollection", "RefreshMyBookingsCollection");
            }
        }

        /// <summary>
        /// No API availability check is made here, because moving only opens another screen.
        /// </summary>
        protected async Task MoveBooking(TravelMoveType moveType)
        {
            await TryRun(async () =>
            {
                // The whole booking travels with the segment model, so the move screens receive
                // its route, legs and passengers.
                var travelModel = new TravelsSegmentModel()
                {
                    ResponseTravelModel = this.InputParameter
                };

                switch (moveType)
                {
                    // Both segment kinds carry the booking's Id and differ only by IsOutbound.
                    case TravelMoveType.Inbound:

                        travelModel.TravelSegmentInbound = new TravelSegment()
                        {
                            Id = _inputParameter.Id,
                            IsOutbound = false
                        };
                        travelModel.TravelMoveType = TravelMoveType.Inbound;
                        await _navigationService.Navigate<BookingMoveInboundViewModel, TravelsSegmentModel>(travelModel);
                        break;
                    case TravelMoveType.Outbound:
                        travelModel.TravelSegmentOutbound = new TravelSegment()
                        {
                            Id = _inputParameter.Id,
                            IsOutbound = true
                        };
                        travelModel.TravelMoveType = TravelMoveType.Outbound;
                        await _navigationService.Navigate<BookingMoveOutboundViewModel, TravelsSegmentModel>(travelModel);
                        break;
                    // Reached for TravelMoveType.All, the value DoMoveBooking passes. The flight
                    // type and refund status decide which legs are moved.
                    default:
                        // Whole-trip move with the outbound already refunded: only the inbound leg
                        // is moved.
                        if(InputParameter.FlightType == FlightType.RoundTrip && InputParameter.Status == TravelStatus.RefundedOutbound)
                        {
                            travelModel.TravelSegmentInbound = new TravelSegment()
                            {
                                Id = _inputParameter.Id,
                                IsOutbound = false
                            };
                            travelModel.TravelMoveType = TravelMoveType.Inbound;
                            await _navigationService.Navigate<BookingMoveInboundViewModel, TravelsSegmentModel>(travelModel);
                        }
                        else if(InputParameter.FlightType == FlightType.OneWay || InputParameter.Status == TravelStatus.RefundedInbound)
                        {
                            travelModel.TravelSegmentOutbound = new TravelSegment()
                            {
                                Id = _inputParameter.Id,
                                IsOutbound = true
                            };
                            travelModel.TravelMoveType = TravelMoveType.Outbound;
                            await _navigationService.Navigate<BookingMoveOutboundViewModel, TravelsSegmentModel>(travelModel);
                        }
                        else
                        {
                            // An intact round trip gets both segments and the type All, and it
                            // opens on the outbound move screen first.
                            travelModel.TravelSegmentOutbound = new TravelSegment()
                            {
                                Id = _inputParameter.Id,
                                IsOutbound = true
                            };
                            travelModel.TravelSegmentInbound = new TravelSegment()
                            {
                                Id = _inputParameter.Id,
                                IsOutbound = false
                            };
                            travelModel.TravelMoveType = TravelMoveType.All;
                            await _navigationService.Navigate<BookingMoveOutboundViewModel, TravelsSegmentModel>(travelModel);
                        }
                           
                        break;
                }
            });
        }

        /// <summary>
        /// Needed after loads that assign InputParameter via the backing path or change
        /// collections, keeping all derived bindings current.
        /// </summary>
        private void RaiseViewmodelPropertiesChanged()
        {
            // The list covers the computed getters such as TotalAmount, the Is…Visible checks and
            // the button labels, which re-read InputParameter and only refresh on screen when
            // notified. IsRefreshing, IsStackTotalPrice and AddedToCalendar are not raised here.
            RaisePropertiesChanged(nameof(OriginDisplayText));
            RaisePropertiesChanged(nameof(DestinationDisplayText));
            RaisePropertiesChanged(nameof(InboundFlightDuration));
            RaisePropertiesChanged(nameof(InboundFlightSoldStandBy));
            RaisePropertiesChanged(nameof(InboundFlightSeats));
            RaisePropertiesChanged(nameof(InboundFlightArrivalTime));
            RaisePropertiesChanged(nameof(InboundFlightDepartureTime));
            RaisePropertiesChanged(nameof(InboundFlightNumber));
            RaisePropertiesChanged(nameof(InboundFlightDate));
            RaisePropertiesChanged(nameof(IsMoveInboundVisible));
            RaisePropertiesChanged(nameof(IsCancelInboundVisible));
            RaisePropertiesChanged(nameof(IsCancelInboundDisabled));
            RaisePropertiesChanged(nameof(ButtonCancelInboundText));
            RaisePropertiesChanged(nameof(OutboundFlightDuration));
            RaisePropertiesChanged(nameof(OutboundFlightSoldStandBy));
            RaisePropertiesChanged(nameof(OutboundFlightSeats));
            RaisePropertiesChanged(nameof(OutboundFlightArrivalTime));
            RaisePropertiesChanged(nameof(OutboundFlightDepartureTime));
            RaisePropertiesChanged(nameof(OutboundFlightNumber));
            RaisePropertiesChanged(nameof(OutboundFlightDate));
            RaisePropertiesChanged(nameof(IsMoveOutboundVisible));
            RaisePropertiesChanged(nameof(IsCancelOutboundVisible));
            RaisePropertiesChanged(nameof(IsCancelOutboundDisabled));
            RaisePropertiesChanged(nameof(ButtonCancelOutboundText));
            RaisePropertiesChanged(nameof(Passengers));
            RaisePropertiesChanged(nameof(FlightType));
            RaisePropertiesChanged(nameof(TotalAmount));
            RaisePropertiesChanged(nameof(InKindRetributionPerPax));
            RaisePropertiesChanged(nameof(DestinationAirportIata));
            RaisePropertiesChanged(nameof(DestinationAirportName));
            RaisePropertiesChanged(nameof(OriginAirportIata));
            RaisePropertiesChanged(nameof(OriginAirportName));
            RaisePropertiesChanged(nameof(PNR));
            RaisePropertiesChanged(nameof(IsRoundTrip));
            RaisePropertiesChanged(nameof(IsMoveBookingVisible));
            RaisePropertiesChanged(nameof(IsCancelBookingVisible));
            RaisePropertiesChanged(nameof(IsStackBottomButtonsVisible));
            RaisePropertiesChanged(nameof(IsDraftBooking));
        }
    }
}
