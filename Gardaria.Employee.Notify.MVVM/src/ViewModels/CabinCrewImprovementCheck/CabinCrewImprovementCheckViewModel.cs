/*
 * Lists the user's flight for a chosen day and opens the flight detail screen for it, or for a
 * blank flight added by hand. Changing DateSelected reloads the list, as does initialization.
 * LoadFlightListAsync tries the remote calendar when a connection check passes and falls back to
 * the local calendar otherwise or on failure. It then sets Flights and HasData. Both navigation
 * paths pass a CabinCrewImprovementCheckFlightModel to the detail view model's Prepare.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.MVVM.ViewModels.Base.New;
using Gardaria.Employee.Notify.MVVM.Extensions;
using Gardaria.Employee.Notify.MVVM.Models.CabinCrewImprovementCheckModels;
using WelsaLin.CrossCutting;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.Calendar.ValueObject.Activities;
using WelsaLin.Domain.Calendar.ValueObject.Base;
using WelsaLin.Domain.Flights.ValueObject.Base;
using WelsaLin.UseCases.Calendar;

namespace Gardaria.Employee.Notify.MVVM.ViewModels.CabinCrewImprovementCheck
{
    public class CabinCrewImprovementCheckViewModel : BaseViewModel
    {
        private readonly GetCalendarDayFromLocalApplicationService _getCalendarDayFromLocal;
        private readonly GetCalendarDayFromApiApplicationService _getCalendarDayFromApi;

        public IMvxCommand AddNewFlightCommand
        {
            get
            {
                return new MvxCommand(() => AddNewFLight());
            }
        }

        public IMvxCommand<FlightExtended> NavigateToFlightDetailCommand
        {
            get
            {
                return new MvxCommand<FlightExtended>((flight) => NavigateToFlightDetail(flight));
            }
        }

        private DateTime _dateSelected = DateTime.Today;
        public DateTime DateSelected
        {
            get => _dateSelected;

            set
            {
                _dateSelected = value;
                RaisePropertyChanged(() => DateSelected);
                // Each date change starts a reload without awaiting it. IsBusy is set and cleared
                // inside the load.
                LoadFlightListAsync();
            }

        }

        private bool _hasData;
        public bool HasData
        {
            get
            {
                return _hasData;
            }

            set
            {
                _hasData = value;
                RaisePropertyChanged(() => HasData);
            }
        }

        private MvxObservableCollection<FlightExtended> _flights;
        public MvxObservableCollection<FlightExtended> Flights
        {
            get
            {
                return _flights;
            }

            set
            {
                _flights = value;
                RaisePropertyChanged(() => Flights);
            }
        }

        public CabinCrewImprovementCheckViewModel(GetCalendarDayFromLocalApplicationService getCalendarDayFromLocalApplicationService, GetCalendarDayFromApiApplicationService getCalendarDayFromApiApplicationService)
        {
            _getCalendarDayFromLocal = getCalendarDayFromLocalApplicationService;
            _getCalendarDayFromApi = getCalendarDayFromApiApplicationService;
        }

        public override async Task InitializeAsync()
        {
            await LoadFlightListAsync();
        }

        private async Task LoadFlightListAsync()
        {
            IsBusy = true;

            OperationResult<WelsaLin.Domain.Calendar.ValueObject.Base.Calendar> resCalendar = null;

            // Without a connection, resCalendar stays null and only the local source is queried.
            if (await CheckConnection(false, true, false) == true)
                resCalendar = await _getCalendarDayFromApi.ExecuteAsync(DateSelected);

            // A failed API call shows an error but still falls through to the local calendar. The
            // error shows even if local data is then found.
            if (resCalendar != null && !resCalendar.IsSuccess)
            {
                ShowGenericError();
            }

            if (resCalendar == null || !resCalendar.IsSuccess)
                resCalendar = await _getCalendarDayFromLocal.ExecuteAsync(DateSelected);

            // A failed local lookup or an empty calendar clears HasData and leaves Flights as it
            // was.
            if (!resCalendar.IsSuccess || resCalendar.Data.IsEmpty)
            {
                HasData = false;
                IsBusy = false;
                return;
            }

            // Only the first entry of FlightsDetails is kept. When there is none, the
            // null-conditional leaves flightDetails null, which the next check treats as no data.
            var flightDetails = resCalendar.Data.Days.Activities<FlightActivity>().FlightsDetails().FirstOrDefault()?.Yield().ToList();
            if (flightDetails.IsNullOrEmpty())
            {
                HasData = false;
                IsBusy = false;
                return;
            }

            Flights = flightDetails.ToMvxObservableCollection();
            HasData = true;
            IsBusy = false;
        }

        private void NavigateToFlightDetail(FlightExtended flight)
        {
            var cabinCrewImprovementCheckModel = flight.ToCabinCrewImprovementCheckFlightModel();
            NavigationService.Navigate<CabinCrewImprovementCheckFlightDetailViewModel, CabinCrewImprovementCheckFlightModel>(cabinCrewImprovementCheckModel);
        }

        private void AddNewFLight()
        {
            // The null argument and IsAdded = true mark a flight with no source data. The detail
            // screen shows its new-flight title for it, and the operation date defaults to today.
            var cabinCrewImprovementCheckModel = new CabinCrewImprovementCheckFlightModel(null)
            {
                OperationDate = { Value = DateTime.Today },
                IsAdded = true
            };

            NavigationService.Navigate<CabinCrewImprovementCheckFlightDetailViewModel, CabinCrewImprovementCheckFlightModel>(cabinCrewImprovementCheckModel);
        }
    }
}
