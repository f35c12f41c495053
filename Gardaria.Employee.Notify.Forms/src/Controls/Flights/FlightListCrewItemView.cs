using Gardaria.Employee.Forms.Controls.Common;
using Gardaria.Employee.Notify.Entities.DataModel;
using Gardaria.Employee.Notify.Forms.Extensions;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Controls.Flights
{
    /// <summary>
    /// One crew member of a flight's crew list: identifier and name on the first row, base on the
    /// second, rank and dead-heading on the third, each value after its bold caption. The styles
    /// come from the page's FlightsStyle resources.
    /// </summary>
    public class FlightListCrewItemView : ViewCell
    {
        public static readonly BindableProperty ModelProperty =
            BindableProperty.Create(nameof(Model), typeof(Crew), typeof(FlightListCrewItemView));

        public FlightListCrewItemView()
        {
            var grid = new Grid();
            grid.SetDynamicResource(VisualElement.StyleProperty, "FlightListCrewListViewFlightContainerStyle");
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            // The two columns share the width 4:6, giving the name the wider one.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(4, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(6, GridUnitType.Star) });

            grid.Children.Add(CreateField(0, 0, "FlightListCrew_ID", nameof(Crew.CrewId)));
            grid.Children.Add(CreateField(0, 1, "FlightListCrew_NAME", nameof(Crew.Name)));
            grid.Children.Add(CreateField(1, 0, "FlightListCrew_BASE", nameof(Crew.Base)));
            grid.Children.Add(CreateField(2, 0, "FlightListCrew_POS", nameof(Crew.Rank)));
            grid.Children.Add(CreateField(2, 1, "FlightListCrew_DHC", nameof(Crew.IsPositional)));

            View = grid;
        }

        /// <summary>
        /// The crew member shown.
        /// </summary>
        public Crew Model
        {
            get => (Crew)GetValue(ModelProperty);
            set => SetValue(ModelProperty, value);
        }

        private StackLayout CreateField(int row, int column, string captionKey, string crewProperty)
        {
            var field = new StackLayout { Orientation = StackOrientation.Horizontal };
            Grid.SetRow(field, row);
            Grid.SetColumn(field, column);

            var caption = new ExLabel { Text = new NotifyTranslateExtension { Text = captionKey }.ProvideValue(null) };
            caption.SetDynamicResource(VisualElement.StyleProperty, "FlightListCrewLabelKeyStyle");
            field.Children.Add(caption);

            var value = new ExLabel();
            value.SetBinding(Label.TextProperty, new Binding($"{nameof(Model)}.{crewProperty}", source: this));
            value.SetDynamicResource(VisualElement.StyleProperty, "FlightListCrewLabelValueStyle");
            field.Children.Add(value);

            return field;
        }
    }
}
