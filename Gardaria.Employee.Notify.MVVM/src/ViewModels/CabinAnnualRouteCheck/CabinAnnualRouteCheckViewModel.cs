/*
 * Lists the current user's cabin annual route check flight for a chosen day. Setting DateSelected
 * reloads the list; the day's calendar comes from the API when online and from local storage
 * otherwise or after an API failure. From that calendar it keeps only the first flight where the
 * user's crew entry has a "- K" training code. Tapping a flight, or adding a new one, opens the
 * flight detail page with a CabinAnnualRouteCheckFlightModel.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.MVVM.ViewModels.Base.New;
using Gardaria.Employee.Notify.MVVM.Extensions;
using Gardaria.Employee.Notify.MVVM.Models.CabinAnnualRouteCheckModels;
using WelsaLin.Domain.Calendar.ValueObject.Activities;
using WelsaLin.Domain.Flights.ValueObject.Base;
using WelsaLin.UseCases.Calendar;
using WelsaLin.CrossCutting;
using WelsaLin.Domain.Calendar.ValueObject.Base;

namespace Gardaria.Employee.Notify.MVVM.ViewModels.CabinAnnualRouteCheck
{
    public class CabinAnnualRouteCheckViewModel
        : BaseViewModel
    {
        private readonly GetCalendarDayFromLocalApplicationService _getCalendarDayFromLocal;
        private readonly GetCalendarDayFromApiApplicationService _getCalendarDayFromApi;

        private DateTime _dateSelected = DateTime.Today;
        private bool _hasData;
        private MvxObservableCollection<FlightExtended> _flights;

        public IMvxCommand AddNewFlightCommand => new MvxCommand(AddNewFLight);
        public IMvxCommand<FlightExtended> NavigateToFlightDetailCommand => new MvxCommand<FlightExtended>(NavigateToFlightDetail);

        public DateTime DateSelected
        {
            get => _dateSelected;
            set
            {
                _dateSelected = value;
                RaisePropertyChanged(() => DateSelected);
                // Starts a reload without awaiting it, so the page refreshes each time the date
                // changes.
                LoadFlightListAsync();    
            }
        }

        public bool HasData
        {
            get => _hasData;
            set
            {
                _hasData = value;
                RaisePropertyChanged(() => HasData);
            }
        }

        public MvxObservableCollection<FlightExtended> Flights
        {
            get => _flights;
            set
            {
                _flights = value;
                RaisePropertyChanged(() => Flights);
            }
        }

        public CabinAnnualRouteCheckViewModel(
            GetCalendarDayFromLocalApplicationService getCalendarDayFromLocalApplicationService,
            GetCalendarDayFromApiApplicationService getCalendarDayFromApiApplicationService)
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

            WelsaLin.CrossCutting.ComponentModel.OperationResult<WelsaLin.Domain.Calendar.ValueObject.Base.Calendar> resCalendar = null;

            // Offline, resCalendar stays null and the local source is used below.
            if (await CheckConnection(showSnackBar: false))
            {
                resCalendar = await _getCalendarDayFromApi.ExecuteAsync(DateSelected);
            }

            // Only an API call that ran and failed shows the error; the local fallback still runs
            // after it.
            if (resCalendar is { IsSuccess: false })
            {
                ShowGenericError(false);
            }
        
            if (resCalendar == null || !resCalendar.IsSuccess)
            {
                resCalendar = await _getCalendarDayFromLocal.ExecuteAsync(DateSelected);
            }

            // Covers a failed local read and a day with no data; both end with HasData false and
            // IsBusy cleared.
            if (!resCalendar.IsSuccess || resCalendar.Data.IsEmpty)
            {
                HasData = false;
                IsBusy = false;
                return;
            }

            // Picks only the first matching flight; Yield wraps it in a one-item sequence, and
            // with no match the ?. leaves null.
            var annualFlightCheck = resCalendar.Data.Days
                .Activities<FlightActivity>()
                .FlightsDetails()
                .FirstOrDefault(fd => fd.CrewDetails.Any(cd => cd.TrainingCode.Contains("- K") && cd.CrewId == User.CrewData.CrewId))?
                .Yield().ToList();

            // Handles both the null from no match and an empty list.
            if (annualFlightCheck.IsNullOrEmpty())
            {
                HasData = false;
                IsBusy = false;
                return;
            }

            Flights = annualFlightCheck.ToMvxObservableCollection();
            HasData = true;
            IsBusy = false;
        }

        private void NavigateToFlightDetail(FlightExtended flight)
        {
            var flightModel = flight.ToCabinAnnualRouteCheckFlightModel();
            NavigationService.Navigate<CabinAnnualRouteCheckFlightDetailViewModel, CabinAnnualRouteCheckFlightModel>(flightModel);
        }

        private void AddNewFLight()
        {
            // A new flight has no source flight, starts dated today and is marked IsAdded, which
            // gives the detail page its new-flight title.
            var flightModel = new CabinAnnualRouteCheckFlightModel(null)
            {
                OperationDate = { Value = DateTime.Today },
                IsAdded = true
            };

            NavigationService.Navigate<CabinAnnualRouteCheckFlightDetailViewModel, CabinAnnualRouteCheckFlightModel>(flightModel);
        }
    }
}
