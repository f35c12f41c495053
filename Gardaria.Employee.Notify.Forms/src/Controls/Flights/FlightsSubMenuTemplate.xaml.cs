/*
 * Displays a departure station and a flight date in a frame, taking both as two-way bindable
 * strings. Each property's change callback copies the new value into the Text of a named child
 * element built by InitializeComponent from the XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Controls.Flights
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FlightsSubMenu : Frame
    {
        /// <summary>
        /// Defaults to an empty string; the static callback receives the control instance as the
        /// bindable object.
        /// </summary>
        public static readonly BindableProperty DepartureStationProperty = BindableProperty.Create(nameof(DepartureStation), typeof(string), typeof(FlightsSubMenu), string.Empty, BindingMode.TwoWay, propertyChanged: OnDepartureStationChanged);

        public static readonly BindableProperty FlightDateProperty = BindableProperty.Create(nameof(FlightDate), typeof(string), typeof(FlightsSubMenu), string.Empty, BindingMode.TwoWay, propertyChanged: OnFlightDateChanged);

        public string DepartureStation
        {
            get { return (string)GetValue(DepartureStationProperty); }
            set { SetValue(DepartureStationProperty, value); }
        }

        public string FlightDate
        {
            get { return (string)GetValue(FlightDateProperty); }
            set { SetValue(FlightDateProperty, value); }
        }

        public FlightsSubMenu()
        {
            // Creates the named child elements that both change callbacks write to.
            InitializeComponent();
        }

        /// <summary>
        /// Casts the bindable object back to this control, so it works only on a FlightsSubMenu; a
        /// null new value is passed through as null Text.
        /// </summary>
        private static void OnDepartureStationChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FlightsSubMenu)bindable).DepartureStationValue.Text = (string)newValue;
        }

        private static void OnFlightDateChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((FlightsSubMenu)bindable).FlightDateValue.Text = (string)newValue;
        }
    }
}
