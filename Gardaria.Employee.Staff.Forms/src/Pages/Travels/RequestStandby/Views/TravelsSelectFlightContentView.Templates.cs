namespace Gardaria.Employee.Staff.Forms.Pages.Travels.RequestStandby.Views
{
    public partial class TravelsSelectFlightContentView
    {
        /// <summary>
        /// Loader of the day tiles' template (its LoadDataTemplate builds one tile). As a compiled
        /// XAML template loader it holds the view it belongs to and the elements above the
        /// template, innermost first.
        /// </summary>
        private sealed partial class DaysItemTemplate
        {
            internal object[] parentValues;
            internal TravelsSelectFlightContentView root;
        }

        /// <summary>
        /// Loader of the flight rows' template (its LoadDataTemplate builds one row), holding the
        /// view and the elements above the template like the day tiles' loader.
        /// </summary>
        private sealed partial class FlightsItemTemplate
        {
            internal object[] parentValues;
            internal TravelsSelectFlightContentView root;
        }
    }
}
