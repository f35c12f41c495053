using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Pages.Travels.RequestStandby.Views
{
    /// <summary>
    /// Content view for the view TravelsSelectAirportView
    /// </summary>
    public partial class TravelsSelectAirportContentView : ContentView
    {
        #region Public properties

        /// <summary>
        /// Gets the no flights available search image
        /// </summary>
        public string NoFlightsAvailableImage => "selectflight-no-hay-vuelos.svg";

        /// <summary>
        /// Search Bar of the search box.
        /// </summary>
        public SearchBar SearchBarControl => SearchBar;

        /// <summary>
        /// Airports list view of the search box.
        /// </summary>
        public ListView AirportsListViewControl => AirportsListView;

        #endregion

        #region Constructor

        /// <inheritdoc />
        /// <summary>
        /// Constructor of <see cref="TravelsSelectAirportContentView" />
        /// </summary>
        public TravelsSelectAirportContentView()
        {
            // Builds the XAML tree and assigns the SearchBar and AirportsListView fields, so
            // SearchBarControl and AirportsListViewControl return null until this runs. The
            // empty-state image reads NoFlightsAvailableImage from this view through x:Reference.
            InitializeComponent();
        }

        #endregion
    }
}
