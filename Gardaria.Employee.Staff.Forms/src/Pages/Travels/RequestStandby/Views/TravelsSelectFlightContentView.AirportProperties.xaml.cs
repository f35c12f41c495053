/*
 * Four bindable string properties keep the view's origin and destination airport name and code
 * labels in step with their bound values. Each property defaults to two-way binding. Its change
 * callback writes the new value's text straight into the matching label, so a label changes only
 * when its property is set or bound.
 */
using FFImageLoading.Svg.Forms;
using Gardaria.Employee.Forms.Controls.Busi.TravelSelectFlightView;
using Gardaria.Employee.Forms.Controls.Common;
using Gardaria.Employee.Staff.Entities.Model.Travel.Response;
using Gardaria.Employee.Staff.Entities.Model.Travels.Response;
using Gardaria.Employee.Staff.Forms.Controls.HorizontalListView;
using Gardaria.Employee.Staff.Forms.Controls.TravelEmployee;
using Gardaria.Employee.Staff.Forms.Controls.TravelRequestStandBy;
using Gardaria.Employee.Staff.Forms.Controls.Travels;
using Gardaria.Employee.Staff.Forms.Pages.Travels.RequestStandby.DataTemplates;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Pages.Travels.RequestStandby.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TravelsSelectFlightContentView : ContentView
    {
        /// <summary>
        /// The default value is the property's own name as a string. Xamarin.Forms does not run the
        /// change callback for a default, so the label keeps its initial text until a value is
        /// assigned.
        /// </summary>
        public static readonly BindableProperty OriginAirportNameProperty = BindableProperty.Create(
        propertyName: nameof(OriginAirportName),
        returnType: typeof(string),
        defaultValue: nameof(OriginAirportName),
        defaultBindingMode: BindingMode.TwoWay,
        declaringType: typeof(TravelsSelectFlightContentView),
        propertyChanged: (bindable, oldValue, newValue) =>
        {
            var view = bindable as TravelsSelectFlightContentView;
            // The null-conditional call turns a null value into null label text rather than
            // throwing, which clears the label.
            view.OriginAirportNameLabel.Text = newValue?.ToString();
        });

        /// <summary>
        /// This follows the same pattern as the origin name: each new code is copied as text into
        /// the origin code label.
        /// </summary>
        public static readonly BindableProperty OriginAirportIataProperty = BindableProperty.Create(
        propertyName: nameof(OriginAirportIata),
        returnType: typeof(string),
        defaultValue: nameof(OriginAirportIata),
        defaultBindingMode: BindingMode.TwoWay,
        declaringType: typeof(TravelsSelectFlightContentView),
        propertyChanged: (bindable, oldValue, newValue) =>
        {
            var view = bindable as TravelsSelectFlightContentView;
            view.OriginAirportIataLabel.Text = newValue?.ToString();
        });

        /// <summary>
        /// This is the destination counterpart of the origin name property and feeds only the
        /// destination name label.
        /// </summary>
        public static readonly BindableProperty DestinationAirportNameProperty = BindableProperty.Create(
        propertyName: nameof(DestinationAirportName),
        returnType: typeof(string),
        defaultValue: nameof(DestinationAirportName),
        defaultBindingMode: BindingMode.TwoWay,
        declaringType: typeof(TravelsSelectFlightContentView),
        propertyChanged: (bindable, oldValue, newValue) =>
        {
            var view = bindable as TravelsSelectFlightContentView;
            view.DestinationAirportNameLabel.Text = newValue?.ToString();
        });

        /// <summary>
        /// This is the destination counterpart of the origin code property, with the same default
        /// and null handling.
        /// </summary>
        public static readonly BindableProperty DestinationAirportIataProperty = BindableProperty.Create(
        propertyName: nameof(DestinationAirportIata),
        returnType: typeof(string),
        defaultValue: nameof(DestinationAirportIata),
        defaultBindingMode: BindingMode.TwoWay,
        declaringType: typeof(TravelsSelectFlightContentView),
        propertyChanged: (bindable, oldValue, newValue) =>
        {
            var view = bindable as TravelsSelectFlightContentView;
            view.DestinationAirportIataLabel.Text = newValue?.ToString();
        });
    }
}
