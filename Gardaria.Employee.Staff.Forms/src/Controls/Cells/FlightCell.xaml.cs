/*
 * Defines a reusable view that shows one flight's origin and destination airports, departure and
 * arrival times, duration, flight type and background colour, for a list or page to bind item data
 * into. Each value is registered once, statically, as a bindable property and is read or written
 * through GetValue and SetValue. As a result, values set in XAML, by a binding or from code all
 * land in the same store and raise change notifications. Every property defaults to two-way
 * binding, so a value changed on the cell flows back to the bound source object.
 */
using System.Runtime.CompilerServices;
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using Gardaria.Employee.Staff.Entities.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Controls.Cells
{
    public partial class FlightCell : ContentView
    {
        /// <summary>
        /// Background colour for the whole cell; it starts as white when nothing is bound, while
        /// the other properties register no default value.
        /// </summary>
        public static readonly BindableProperty BackgroundColorCellProperty =
            BindableProperty.Create(
                propertyName: nameof(BackgroundColorCell),
                returnType: typeof(Color),
                defaultValue: Color.White,
                declaringType: typeof(FlightCell),
                defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Registered without a default, so this string and the other text properties start as null
        /// until a binding or setter supplies a value.
        /// </summary>
        public static readonly BindableProperty OriginAirportNameProperty =
            BindableProperty.Create(
                propertyName: nameof(OriginAirportName),
                returnType: typeof(string),
                declaringType: typeof(FlightCell),
                defaultBindingMode: BindingMode.TwoWay);

        public static readonly BindableProperty OriginAirportIataProperty =
            BindableProperty.Create(
                propertyName: nameof(OriginAirportIata),
                returnType: typeof(string),
                declaringType: typeof(FlightCell),
                defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Times and duration are plain strings, so any formatting has to be done by the bound
        /// source before the value reaches the cell.
        /// </summary>
        public static readonly BindableProperty FlightDepartureTimeProperty =
            BindableProperty.Create(
                propertyName: nameof(FlightDepartureTime),
                returnType: typeof(string),
                declaringType: typeof(FlightCell),
                defaultBindingMode: BindingMode.TwoWay);

        public static readonly BindableProperty FlightDurationProperty =
            BindableProperty.Create(
                propertyName: nameof(FlightDuration),
                returnType: typeof(string),
                declaringType: typeof(FlightCell),
                defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// With no default given, this property starts at the zero value of the FlightType enum
        /// rather than null.
        /// </summary>
        public static readonly BindableProperty FlightTypeProperty =
            BindableProperty.Create(
                propertyName: nameof(FlightType),
                returnType: typeof(FlightType),
                declaringType: typeof(FlightCell),
                defaultBindingMode: BindingMode.TwoWay);

        public static readonly BindableProperty DestinationAirportNameProperty =
            BindableProperty.Create(
                propertyName: nameof(DestinationAirportName),
                returnType: typeof(string),
                declaringType: typeof(FlightCell),
                defaultBindingMode: BindingMode.TwoWay);

        public static readonly BindableProperty DestinationAirportIataProperty =
            BindableProperty.Create(
                propertyName: nameof(DestinationAirportIata),
                returnType: typeof(string),
                declaringType: typeof(FlightCell),
                defaultBindingMode: BindingMode.TwoWay);

        public static readonly BindableProperty FlightArrivalTimeProperty =
            BindableProperty.Create(
                propertyName: nameof(FlightArrivalTime),
                returnType: typeof(string),
                declaringType: typeof(FlightCell),
                defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// These CLR wrappers only forward to GetValue and SetValue; bindings set the store
        /// directly and skip them, so logic added to a setter would not run on binding updates.
        /// </summary>
        public Color BackgroundColorCell
        {
            get => (Color)GetValue(BackgroundColorCellProperty);
            set => SetValue(BackgroundColorCellProperty, value);
        }

        public string OriginAirportName
        {
            get => (string)GetValue(OriginAirportNameProperty);
            set => SetValue(OriginAirportNameProperty, value);
        }

        public string OriginAirportIata
        {
            get => (string)GetValue(OriginAirportIataProperty);
            set => SetValue(OriginAirportIataProperty, value);
        }

        public string FlightArrivalTime
        {
            get => (string)GetValue(FlightArrivalTimeProperty);
            set => SetValue(FlightArrivalTimeProperty, value);
        }

        public string FlightDuration
        {
            get => (string)GetValue(FlightDurationProperty);
            set => SetValue(FlightDurationProperty, value);
        }

        /// <summary>
        /// The property and its enum type share a name; in the cast the name means the type, and
        /// elsewhere in the class it means the property.
        /// </summary>
        public FlightType FlightType
        {
            get => (FlightType)GetValue(FlightTypeProperty);
            set => SetValue(FlightTypeProperty, value);
        }

        public string DestinationAirportName
        {
            get => (string)GetValue(DestinationAirportNameProperty);
            set => SetValue(DestinationAirportNameProperty, value);
        }

        public string DestinationAirportIata
        {
            get => (string)GetValue(DestinationAirportIataProperty);
            set => SetValue(DestinationAirportIataProperty, value);
        }

        public string FlightDepartureTime
        {
            get => (string)GetValue(FlightDepartureTimeProperty);
            set => SetValue(FlightDepartureTimeProperty, value);
        }

        /// <summary>
        /// InitializeComponent loads the companion XAML and creates its elements, so it must run
        /// before any code here touches them.
        /// </summary>
        public FlightCell()
        {
            InitializeComponent();
        }
    }
}
