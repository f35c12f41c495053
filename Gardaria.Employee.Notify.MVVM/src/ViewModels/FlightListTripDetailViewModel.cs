/*
 * Shows the trip detail, as a list of rotation flights, for the flight held in the shared
 * Utils.Flight. The constructor copies that flight and its date, departure and title.
 * InitializeAsync and RefreshCommand both call GetFlightsAsync and pass any exception to
 * ProcessException. They differ only in whether IsBusy or IsRefreshing is toggled around the call.
 */
namespace Gardaria.Employee.Notify.MVVM.ViewModels
{
    using MvvmCross.Commands;
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using Gardaria.Employee.Notify.BL.IManagement;
    using Gardaria.Employee.Notify.Entities.DataModel.Flight.Base;
    using Gardaria.Employee.Notify.Entities.DataModel.Scheduler;
    using Gardaria.Employee.Notify.MVVM.Extensions;
    using Gardaria.Employee.Notify.MVVM.IViewModels;
    using Gardaria.Employee.Notify.Resources;

    public class FlightListTripDetailViewModel : FlightListBaseViewModel, IFlightListTripDetailViewModel
    {
        private readonly IManagementFlights _managementFlights;

        private ObservableCollection<RotationFlight> _flightDetail;

        public FlightListTripDetailViewModel(IManagementFlights managementFlights)
        {
            // Utils.Flight must be set before construction; the trip itself is not fetched until
            // InitializeAsync or a refresh runs.
            FlightExtended flight = Gardaria.Employee.Notify.MVVM.Utils.Utils.Flight;
            _managementFlights = managementFlights;

            Flight = flight;
            FlightDate = flight.ScheduledTimeOfDeparture?.ToString(AppResources.DateEuropeanFormat);
            DepartureLocation = flight.Departure;
            // MenuTitle raises no change notification, so the title built here is the one the view
            // keeps.
            MenuTitle = $"{AppResources.FlightTripDetail_FlightDetail} {Flight.FlightNumber}";
        }

        // Properties
        public FlightExtended Flight { get; set; }

        // Commands
        public MvxAsyncCommand RefreshCommand => new MvxAsyncCommand(RefreshAsync);

        public string MenuTitle { get; set; }

        public ObservableCollection<RotationFlight> FlightDetail
        {
            get => _flightDetail;
            set => SetProperty(ref _flightDetail, value);
        }

        public override async Task InitializeAsync()
        {
            IsBusy = true;
            try
            {
                await GetFlightsAsync();
            }
            catch (Exception e)
            {
                ProcessException(e);
            }
            finally
            {
                IsBusy = false;
            }
        }

        public async Task RefreshAsync()
        {
            IsRefreshing = true;
            try
            {
                await GetFlightsAsync();
            }
            catch (Exception e)
            {
                ProcessException(e);
            }
            finally
            {
                IsRefreshing = false;
            }
        }

        /// <summary>
        /// Only a flight with a positive number is queried. A missing or non-positive flight, or a
        /// null or empty result, shows the no-trip text, a colon and the flight number.
        /// </summary>
        private async Task GetFlightsAsync()
        {
            if (Flight != null && Flight.FlightNumber > 0)
            {
                // FlightDetail is reassigned on every load, before the emptiness check, so the
                // view always reflects the latest result.
                FlightDetail = (await _managementFlights.GetTripDetailAsync(Flight))
                    .ToObservableCollection();
                if (FlightDetail == null || !FlightDetail.Any())
                {
                    await MessageService
                        .ShowAlert($"{AppResources.FlightList_NOTRIP}:{Flight.FlightNumber}");
                }
            }
            else
            {
                await MessageService
                    .ShowAlert($"{AppResources.FlightList_NOTRIP}:{Flight.FlightNumber}");
            }
        }
    }
}
