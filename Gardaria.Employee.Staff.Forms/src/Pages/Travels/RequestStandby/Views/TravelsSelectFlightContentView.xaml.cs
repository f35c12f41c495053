/*
 * A reusable flight-selection view that takes the origin and destination airport names and Iata
 * values through bindable properties, so a parent page can bind them. It also exposes two fixed
 * image file names and its horizontal scroll view to outside code. The properties only store
 * values, and the markup loaded in the constructor decides how they are shown.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Pages.Travels.RequestStandby.Views
{
    public partial class TravelsSelectFlightContentView : ContentView
    {
        const string _standbyPlane = "standby-plane.svg";
        const string _noFlightsAvailable = "selectflight-no-hay-vuelos.svg";
        /// <summary>
        /// Read-only properties wrap the constants so markup can bind to the file names, since a
        /// binding path reads properties and not constants.
        /// </summary>
        public string StandbyPlaneImage => _standbyPlane;
        public string NoFlightsAvailableImage => _noFlightsAvailable;

        /// <summary>
        /// Each airport property is registered with no default value or change callback, so it
        /// starts as null and setting it only stores the value for bindings to read.
        /// </summary>
        public static readonly BindableProperty OriginAirportNameProperty = BindableProperty.Create(nameof(OriginAirportName), typeof(string), typeof(TravelsSelectFlightContentView));
        public string OriginAirportName
        {
            get => (string)GetValue(OriginAirportNameProperty);
            set => SetValue(OriginAirportNameProperty, value);
        }

        public static readonly BindableProperty OriginAirportIataProperty = BindableProperty.Create(nameof(OriginAirportIata), typeof(string), typeof(TravelsSelectFlightContentView));
        public string OriginAirportIata
        {
            get => (string)GetValue(OriginAirportIataProperty);
            set => SetValue(OriginAirportIataProperty, value);
        }

        public static readonly BindableProperty DestinationAirportNameProperty = BindableProperty.Create(nameof(DestinationAirportName), typeof(string), typeof(TravelsSelectFlightContentView));
        public string DestinationAirportName
        {
            get => (string)GetValue(DestinationAirportNameProperty);
            set => SetValue(DestinationAirportNameProperty, value);
        }

        public static readonly BindableProperty DestinationAirportIataProperty = BindableProperty.Create(nameof(DestinationAirportIata), typeof(string), typeof(TravelsSelectFlightContentView));
        public string DestinationAirportIata
        {
            get => (string)GetValue(DestinationAirportIataProperty);
            set => SetValue(DestinationAirportIataProperty, value);
        }

        /// <summary>
        /// Returns the ScrollView member typed as HorizontalScrollView, so callers can reach it
        /// directly instead of searching the visual tree.
        /// </summary>
        public Controls.HorizontalListView.HorizontalScrollView HorizontalScrollView => ScrollView;

        public TravelsSelectFlightContentView()
        {
            // Builds the child elements, including ScrollView, from the markup; members defined
            // there are unset until this call runs.
            InitializeComponent();
        }
    }
}
