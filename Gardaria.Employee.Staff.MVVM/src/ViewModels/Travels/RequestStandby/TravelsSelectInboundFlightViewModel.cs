/*
 * Drives the return-leg step of a standby travel request by reusing the outbound flight picker
 * with the airports swapped and the return date as the selected date. It loads blank days for the
 * current month from destination back to origin, builds the day strip and centres it on the
 * selected day, and lists only the inbound flights of the flights response. A picked flight must
 * not depart before the outbound flight arrives. It is then stored on the shared request builder.
 * When a booking is being edited, the builder is saved and the stacked screens are closed;
 * otherwise the flow moves on to passenger entry.
 */
namespace Gardaria.Employee.Staff.MVVM.ViewModels.Travels.RequestStandby
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using MvvmCross.Navigation;
    using Gardaria.Employee.Services.IServices;
    using Gardaria.Employee.Staff.MVVM.Models.Travels;
    using Gardaria.Employee.Staff.MVVM.ViewModels.Base;
    using Gardaria.Employee.Staff.Resources;
    using Gardaria.Employee.Staff.Travels.Api.Entities.Request;

    public class TravelsSelectInboundFlightViewModel : TravelsSelectOutboundFlightViewModel
    {
        /// <summary>
        /// Used only in FlightSelected, to broadcast the reload message after an edited booking has
        /// been saved.
        /// </summary>
        private readonly IMessagingCenterService _messaging;

        /// <summary>
        /// Points the base picker at the return date instead of the departure date; the getter
        /// reads ReturnDate.Value, so a return date must be set before it is read.
        /// </summary>
        protected override DateTime SelectedDate
        {
            get => this._inputParameter.ReturnDate.Value;
            set => this._inputParameter.ReturnDate = value;
        }

        /// <summary>
        /// The base constructor resolves the converter and messaging center from the IoC container,
        /// so this class gets both its own messenger and the inherited one.
        /// </summary>
        public TravelsSelectInboundFlightViewModel(IMessagingCenterService messaging) : base()
        {
            _messaging = messaging;
        }

        public override async Task TryLoadBlankDaysTask()
        {
            // With no API access the method only shows the connection error; it changes no state
            // and does not register itself.
            if (!CanPerformApiOperation(true))
            {
                this.ShowConnectionError();
                return;
            }

            try
            {
                // Marks the shared picker as working on the inbound leg.
                this.SelectInbound = true;

                // Registers on the builder's list so CloseViewModelsStack can close this screen
                // after an edited booking is saved; the inherited DoCloseAsync removes it again.
                this._inputParameter.ViewModels.Add(this);

                // Departure and arrival are the reverse of the outbound request, and year and
                // month come from the local clock.
                var request = new GetBlankDaysRequest
                {
                    Departure = this._inputParameter.DestinationAirport.Id,
                    Arrival = this._inputParameter.OriginAirport.Id,
                    Year = DateTime.Now.Year,
                    Month = DateTime.Now.Month
                };
                this._blankDaysList = await this._managementTravels.GetBlankDays(request);

                // Passes the flights request's arrival date where the outbound step passes its
                // departure date; ArrivalDate.Value requires that date to be set.
                var daysList = this.MakeDaysList(this._inputParameter.GetFlightsRequest().ArrivalDate.Value, this._inputParameter.DepartureDate.Date);
                this.Days = new ObservableCollection<SelectFlightDay>(daysList);
                // The first day with Selected status is centred, or null if none is selected.
                var centered = this.Days.FirstOrDefault(d => d.Status == SelectFlightDay.FlightDayStatus.Selected);
                this.CenteredItem = centered;
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        protected override async Task FlightSelected(SelectFlightItem flight)
        {
            if (flight is null)
            {
                return;
            }

            // For example, an outbound arrival at 10:30 and an inbound departure at 10:00 show the
            // alert and store nothing, while a departure at exactly 10:30 passes.
            if (flight.Value.Departure < this._inputParameter.OutboundFlight.Arrival)
            {
                this.InvokeOnMainThread(() =>
                {
                    this._messageService.ShowAlert(AppResources.Travels_SelectFlight_Error_EarlierThanOutboundFlightArrival);
                }, true);
                return;
            }

            await this.TryRun(async () =>
            {
                this._inputParameter.InboundFlight = flight.Value;
                // Overwrites the return date with the chosen flight's full departure time, so
                // SelectedDate now follows the picked flight.
                this._inputParameter.ReturnDate = flight.Value.Departure;

                if (this._inputParameter.IsEditingBooking)
                {
                    // The builder is saved before the screens close and before the message is
                    // sent, so the detail reload reads the updated booking.
                    await this._managementTravels.SaveTravelRequestToDb(this._inputParameter.GetBuilderDto());
                    await CloseViewModelsStack(this._inputParameter.ViewModels);
                    this._messaging.Send("LoadDetailBookingFromDb", "LoadDetailBookingFromDb");
                }
                else
                {
                    // A new request carries the same builder object on to passenger entry.
                    await this._navigationService.Navigate<TravelsPaxViewModel, StandbyRequestBuilderModel>(this._inputParameter);
                }
            }, false, true);
        }

        protected override async Task LoadFlightsList(Gardaria.Employee.Staff.Travels.Api.Entities.Request.FlightsRequest flightsRequest)
        {
            await this.TryGetFlights(async () =>
            {
                var result = await this.GetFlights(flightsRequest);
                this.FlightList = result.InboundFlight.Select(f => new SelectFlightItem(f));
                // Payment-in-kind from this response is kept for the inbound leg only; the
                // outbound step stores its own value separately.
                this._inputParameter.InboundPaymentInKind = result.PaymentInKind;
            }, false);
        }
    }
}
