/*
 * Builds a flight trip detail page around a FlightTripOriginalDetailViewModel that gets the
 * resolved flight services. The constructor copies the given trip, keeps only flights matching an
 * optional flight code, and passes it to the view model as a JSON string. Each time the page
 * appears, it subscribes the view model's events, shows loading and runs the view model's
 * initialisation on a background task.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Gardaria.Employee.BL.ViewModels.Flights;
using Gardaria.Employee.Entities;
using Gardaria.Employee.Forms.Controls.Common;
using Gardaria.Employee.Forms.Helpers.Extensions;
using Gardaria.Employee.Forms.Helpers.Logger;
using Gardaria.Employee.Notify.BL.Services.Flights;
using Gardaria.Employee.Notify.BL.ViewModels.Flights.PendingDocuments;
using Gardaria.Employee.Notify.Entities.Flights.Responses;
using Gardaria.Employee.Notify.Forms.Extensions;
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Notify.Services.Flights;
using WelsaLin.CrossCutting.Constants;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Flights
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FlightListTripDetailPage : BaseNotifyPage
    {
        #region Private properties

        /// <summary>
        /// Expression-bodied, so each read asks MainContainer again rather than keeping a
        /// reference.
        /// </summary>
        private IFlightsRestService _FlightService => MainContainer.Resolve<IFlightsRestService>();
        private IFlightsHandlerService _handlerService => MainContainer.Resolve<IFlightsHandlerService>();

        /// <summary>
        /// The `as` cast gives null when the current ViewModel is of another type.
        /// </summary>
        public FlightTripOriginalDetailViewModel DetailResult
        {
            get
            {
                return base.ViewModel as FlightTripOriginalDetailViewModel;
            }
        }

        #endregion

        #region Constructor

        public FlightListTripDetailPage(NotifyFlightTripViewModel trip = null, string filterFlightCode = null, FlightPhase? filterFlightPhase = null)
        {
            InitializeComponent();
            loadingIsActive = true;
            base.ViewModel = new FlightTripOriginalDetailViewModel(_FlightService, _handlerService);
            // If building the parameters throws, ObtainParameters returns null and that null is
            // what LoadData receives.
            base.ViewModel.LoadData(ObtainParameters(trip, filterFlightCode));
        }

        #endregion

        #region Obtain parameters

        private IDictionary<string, object> ObtainParameters(NotifyFlightTripViewModel trip = null, string filterFlightCode = null)
        {
            try
            {
                IDictionary<string, object> parameters = new Dictionary<string, object>();
                NotifyFlightTripViewModel newTrip = new NotifyFlightTripViewModel(trip);
                if (trip != null)
                {
                    // String Equals is ordinal and case-sensitive: a filter of "AB12" keeps only
                    // flights coded exactly "AB12", and no match leaves an empty list. A flight
                    // with a null FlightCode throws here, which the catch turns into a null
                    // result.
                    if (filterFlightCode != null)
                    {
                        newTrip.Flights = trip.Flights.Where(f => f.FlightCode.Equals(filterFlightCode)).ToList();
                    }
                }
                // The trip goes into the dictionary as JSON text under the trip parameter key, not
                // as the object itself.
                string tripSerialized = JsonConvert.SerializeObject(newTrip);
                parameters.Add(FlightListTripDetailViewModel.ParameterConstants.tripParameterKey, tripSerialized);
                return parameters;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message, ex);
                return null;
            }
        }

        #endregion

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ViewModel?.SubscribeEvents();
            ShowLoading();
            // OnAppearing does not await this task, so the page returns to the UI with loading
            // shown. Every appearance starts a new load.
            Task.Run(async () =>
            {
                await LoadData();
            });
        }

        private async Task LoadData()
        {
            try
            {
                Logger.Debug("Load Data");
                // If ViewModel is not that type, the cast yields null and the call throws, which
                // the catch below only logs.
                await (ViewModel as FlightTripOriginalDetailViewModel).InitData();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message, ex);
            }
        }

        #region Search button

        private bool isSearchButtonEnabled;
        public bool IsSearchButtonEnabled
        {
            get
            {
                return true;
            }
            set
            {
                isSearchButtonEnabled = true;
            }
        }

        #endregion
    }
}
