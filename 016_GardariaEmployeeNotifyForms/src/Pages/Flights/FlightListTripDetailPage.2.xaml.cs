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

        private const string LabelKeyStyle = "FlightTripDetail_Label_Key_Style";
        private const string LabelValueStyle = "FlightTripDetail_Label_Value_Style";
        private const string HourFormat = "{0:HH\\:mm}";

        private IFlightsRestService _FlightService => MainContainer.Resolve<IFlightsRestService>();
        private IFlightsHandlerService _handlerService => MainContainer.Resolve<IFlightsHandlerService>();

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
            // Set before the view model exists so the page starts out in its loading state.
            loadingIsActive = true;
            base.ViewModel = new FlightTripOriginalDetailViewModel(_FlightService, _handlerService);
            // The parameters are built from trip and filterFlightCode only; filterFlightPhase
            // takes no part in them.
            base.ViewModel.LoadData(ObtainParameters(trip, filterFlightCode));
        }

        #endregion

        #region Obtain parameters

        /// <summary>
        /// Builds the single load parameter: the trip serialized to JSON under the trip parameter
        /// key. Returns null when copying, filtering or serializing throws, after logging the
        /// error.
        /// </summary>
        private IDictionary<string, object> ObtainParameters(NotifyFlightTripViewModel trip = null, string filterFlightCode = null)
        {
            try
            {
                IDictionary<string, object> parameters = new Dictionary<string, object>();
                // The copy is made even when trip is null, so a trip argument is not required for
                // a payload to be produced.
                NotifyFlightTripViewModel newTrip = new NotifyFlightTripViewModel(trip);
                if (trip != null)
                {
                    // Flight codes are compared with exact, case-sensitive string equality; a code
                    // matching no flight leaves an empty Flights list rather than falling back to
                    // the full trip.
                    if (filterFlightCode != null)
                    {
                        // Filtering assigns a new list to the copy, so the caller's trip keeps all
                        // of its flights.
                        newTrip.Flights = trip.Flights.Where(f => f.FlightCode.Equals(filterFlightCode)).ToList();
                    }
                }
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
            // InitData runs off the UI thread, so OnAppearing returns immediately; exceptions are
            // caught and logged inside LoadData and never reach the caller.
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
                // Assumes ViewModel is still the FlightTripOriginalDetailViewModel set in the
                // constructor; any other type gives a null reference, which the catch logs.
                await (ViewModel as FlightTripOriginalDetailViewModel).InitData();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message, ex);
            }
        }

        #region Search button

        private bool isSearchButtonEnabled;
        /// <summary>
        /// Always reads true whatever value is assigned.
        /// </summary>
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

        #region Flight template

        /// <summary>
        /// Each cell is a six-row, two-column grid of caption and value pairs; row 5 has only its
        /// left column filled.
        /// </summary>
        private DataTemplate CreateFlightTemplate()
        {
            return new DataTemplate(() =>
            {
                Grid container = new Grid
                {
                    Style = GetStyle("FlightTripDetailListViewFlightContainerStyle")
                };
                for (int row = 0; row < 6; row++)
                {
                    container.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                }
                container.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                container.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                // Unlike the other items, this one gets the value style for its caption and the
                // key style for its value.
                container.Children.Add(CreateDetailItem(0, 0, "FlightTripDetail_DEPARTURE", LabelValueStyle, new Binding("Departure"), LabelKeyStyle));
                container.Children.Add(CreateDetailItem(0, 1, "FlightTripDetail_ARRIVAL", LabelKeyStyle, new Binding("Arrival"), LabelValueStyle));
                // HourFormat renders the bound time as hours and minutes, for example 07:45; the
                // colon is escaped for the custom format string.
                container.Children.Add(CreateDetailItem(1, 0, "FlightTripDetail_DEP_STD", LabelKeyStyle, new Binding("DepartureScheduledTime", stringFormat: HourFormat), LabelValueStyle));
                container.Children.Add(CreateDetailItem(1, 1, "FlightTripDetail_ARR_STD", LabelKeyStyle, new Binding("ArrivalScheduledTime", stringFormat: HourFormat), LabelValueStyle));
                container.Children.Add(CreateDetailItem(2, 0, "FlightTripDetail_DEP_DATE", LabelKeyStyle, new Binding("FlightDate"), LabelValueStyle));
                container.Children.Add(CreateDetailItem(2, 1, "FlightTripDetail_TRP_DAY", LabelKeyStyle, new Binding("TripDay"), LabelValueStyle));
                container.Children.Add(CreateDetailItem(3, 0, "FlightTripDetail_DHC", LabelKeyStyle, new Binding("DHC"), LabelValueStyle));
                container.Children.Add(CreateDetailItem(3, 1, "FlightTripDetail_DEP_TIME", LabelKeyStyle, new Binding("DepartureTime"), LabelValueStyle));
                container.Children.Add(CreateDetailItem(4, 0, "FlightTripDetail_ARR_TIME", LabelKeyStyle, new Binding("ArrivalTime"), LabelValueStyle));
                container.Children.Add(CreateDetailItem(4, 1, "FlightTripDetail_TAIL", LabelKeyStyle, new Binding("RegistrationId"), LabelValueStyle));
                container.Children.Add(CreateDetailItem(5, 0, "FlightTripDetail_BLOCKHOURS", LabelKeyStyle, new Binding("BlockHours"), LabelValueStyle));

                return new ViewCell { View = container };
            });
        }

        /// <summary>
        /// Caption and value sit side by side, and the pair is placed at the given grid cell.
        /// </summary>
        private StackLayout CreateDetailItem(int row, int column, string captionKey, string captionStyleKey, Binding valueBinding, string valueStyleKey)
        {
            ExLabel caption = new ExLabel
            {
                Text = Translate(captionKey),
                Style = GetStyle(captionStyleKey)
            };

            ExLabel value = new ExLabel();
            value.SetBinding(Label.TextProperty, valueBinding);
            value.Style = GetStyle(valueStyleKey);

            StackLayout item = new StackLayout { Orientation = StackOrientation.Horizontal };
            item.Children.Add(caption);
            item.Children.Add(value);
            Grid.SetRow(item, row);
            Grid.SetColumn(item, column);
            return item;
        }

        private static string Translate(string key)
        {
            // Resolves the text through the same translate extension used in markup, passing no
            // service provider.
            return (string)((IMarkupExtension)new NotifyTranslateExtension { Text = key }).ProvideValue(null);
        }

        /// <summary>
        /// Looks in page resources first, then application resources; a missing key or a resource
        /// that is not a Style yields null, which leaves the default style in place.
        /// </summary>
        private Style GetStyle(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out object value))
            {
                return value as Style;
            }
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value as Style;
            }
            return null;
        }

        #endregion
    }
}
