/*
 * Drives the outbound-leg step of a standby travel request, working on a
 * StandbyRequestBuilderModel that later screens receive and keep filling. Prepare stores the
 * builder and derives the flights request. TryLoadBlankDaysTask then registers the view model on
 * the builder's ViewModels list, loads blank days for the current month and builds the day strip
 * centred on the selected day. Picking a flight stores it and its departure on the builder. Round
 * trips then go to the inbound step, an edited booking is saved and its registered screens are
 * closed, and any other request moves to passenger entry. The inbound step derives from this class
 * and overrides the leg-specific parts.
 */
namespace Gardaria.Employee.Staff.MVVM.ViewModels.Travels.RequestStandby
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using MvvmCross;
    using MvvmCross.ViewModels;
    using Gardaria.Employee.Services.IServices;
    using Gardaria.Employee.Staff.Converter.IDtoConverter;
    using Gardaria.Employee.Staff.Entities.Enums;
    using Gardaria.Employee.Staff.MVVM.Models.Travels;
    using Gardaria.Employee.Staff.MVVM.ViewModels.Base;
    using Gardaria.Employee.Staff.Travels.Api.Entities.Request;
    using Gardaria.Employee.Staff.Travels.Api.Entities.Response;

    public class TravelsSelectOutboundFlightViewModel : BaseSelectFlightViewModel, IMvxViewModel<StandbyRequestBuilderModel>
    {
        /// <summary>
        /// Shared builder set only in Prepare; every other member dereferences it, so Prepare must
        /// run first. It is protected so the inbound subclass works on the same object.
        /// </summary>
        protected StandbyRequestBuilderModel _inputParameter;
        protected readonly ITravelsConverter _travelsConverter;
        protected readonly IMessagingCenterService _messagingCenter;

        protected override DateTime SelectedDate
        {
            // In this step the picker's selected date is the builder's departure date.
            get => this._inputParameter.DepartureDate;
            set => this._inputParameter.DepartureDate = value;
        }

        public TravelsSelectOutboundFlightViewModel()
        {
            // Both services come from the IoC container rather than the constructor, so the
            // inbound subclass can call this parameterless constructor.
            this._travelsConverter = Mvx.IoCProvider.Resolve<ITravelsConverter>();
            this._messagingCenter = Mvx.IoCProvider.Resolve<IMessagingCenterService>();
        }

        public void Prepare(StandbyRequestBuilderModel parameter)
        {
            this._inputParameter = parameter;
            // Derived once from the builder; TryLoadBlankDaysTask later reads its departure date.
            this.FlightsRequest = this._inputParameter.GetFlightsRequest();
            // Airport code and name bindings are refreshed once the builder is available.
            this.RaisePropertiesChanged(new[] { nameof(this.OriginAirportIata), nameof(this.OriginAirportName), nameof(this.DestinationAirportIata), nameof(this.DestinationAirportName) });
        }

        public override async Task TryLoadBlankDaysTask()
        {
            if (!CanPerformApiOperation(true))
            {
                this.ShowConnectionError();
                return;
            }

            try
            {
                // Marks the shared picker as working on the outbound leg.
                this.SelectInbound = false;
                // Registers this screen so an edit can close the whole stack; DoCloseAsync removes
                // it again.
                this._inputParameter.ViewModels.Add(this);

                // Blank days are requested from origin to destination for the local current year
                // and month.
                var request = new GetBlankDaysRequest
                {
                    Departure = this._inputParameter.OriginAirport.Id,
                    Arrival = this._inputParameter.DestinationAirport.Id,
                    Year = DateTime.Now.Year,
                    Month = DateTime.Now.Month
                };
                this._blankDaysList = await this._managementTravels.GetBlankDays(request);

                // The strip is built from the flights request's departure date and the departure
                // day without its time.
                var daysList = this.MakeDaysList(this.FlightsRequest.DepartureDate, this._inputParameter.DepartureDate.Date);
                this.Days = new ObservableCollection<SelectFlightDay>(daysList);
                var centered = this.Days.FirstOrDefault(d => d.Status == SelectFlightDay.FlightDayStatus.Selected);
                this.CenteredItem = centered;
                // Unlike the inbound step, a change notification for CenteredItem is raised here
                // explicitly.
                this.RaisePropertiesChanged(new[] { nameof(this.CenteredItem) });
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        protected override Task DoCloseAsync()
        {
            // Removing the screen before the base close keeps the builder's list limited to open
            // screens.
            if (this._inputParameter.ViewModels.Contains(this))
            {
                this._inputParameter.ViewModels.Remove(this);
            }
            return base.DoCloseAsync();
        }

        protected override async Task FlightSelected(SelectFlightItem flight)
        {
            if (flight is null)
            {
                return;
            }

            await this.TryRun(async () =>
            {
                // The chosen flight's full departure time replaces the departure date, so
                // SelectedDate follows the pick.
                this._inputParameter.OutboundFlight = flight.Value;
                this._inputParameter.DepartureDate = flight.Value.Departure;

                // Round trip is tested before editing, so an edited round-trip booking still goes
                // to the inbound step, and that step performs the save and close.
                if (this._inputParameter.FlightType == FlightType.RoundTrip)
                {
                    await this._navigationService.Navigate<TravelsSelectInboundFlightViewModel, StandbyRequestBuilderModel>(this._inputParameter);
                }
                else if (this._inputParameter.IsEditingBooking)
                {
                    // Save first, then close every registered screen, then send the reload message
                    // so the booking detail reads the saved data.
                    await this._managementTravels.SaveTravelRequestToDb(this._inputParameter.GetBuilderDto());
                    await CloseViewModelsStack(this._inputParameter.ViewModels);
                    this._messagingCenter.Send("LoadDetailBookingFromDb", "LoadDetailBookingFromDb");
                }
                else
                {
                    // One-way, non-editing requests continue to passenger entry with the same
                    // builder.
                    await this._navigationService.Navigate<TravelsPaxViewModel, StandbyRequestBuilderModel>(this._inputParameter);
                }
            }, false, true);
        }

        protected override async Task LoadFlightsList(Gardaria.Employee.Staff.Travels.Api.Entities.Request.FlightsRequest flightsRequest)
        {
            await this.TryGetFlights(async () =>
            {
                var result = await this.GetFlights(flightsRequest);
                // If the response has no outbound list, FlightList becomes null instead of an
                // exception being thrown.
                this.FlightList = result.OutboundFlight?.Select(f => new SelectFlightItem(f));
                // Payment-in-kind is stored for the outbound leg; the inbound step stores its own
                // value.
                this._inputParameter.OutboundPaymentInKind = result.PaymentInKind;
            }, false);
        }
    }
}
