/*
 * Builds, in code, the visual tree for one row of a flight list: a cell holding a shadowed frame.
 * Inside the frame, a one-row grid shows the times and flight number, the available seats, and the
 * standby requests in three star-sized columns, with thin grey separators between some of them.
 * LoadDataTemplate first creates every element, then styles and binds them, then nests them from
 * the inside out and returns the cell. Styles and colors come through GetResource and fixed
 * captions through Translate, both read once per call, while the bound texts follow the row's
 * binding context.
 */
namespace Gardaria.Employee.Staff.Forms.Pages.Travels.RequestStandby.Views {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using Gardaria.Employee.Forms.Controls.Common;
    using Gardaria.Employee.Staff.Forms.Extensions;
    
    
    public partial class TravelsSelectFlightContentView : global::Xamarin.Forms.ContentView {
        private sealed partial class FlightsItemTemplate {
            /// <summary>
            /// Returns a new, unshared cell on each call, so every row gets its own elements and
            /// name scope. A missing resource key fails here, while the row is being built.
            /// </summary>
            internal object LoadDataTemplate() {
                var viewCell = new ViewCell();
                var viewShadowFrame = new ShadowFrame();
                var layoutGrid = new Grid();
                var gridRow0 = new RowDefinition();
                var gridColum0 = new ColumnDefinition();
                var gridColum1 = new ColumnDefinition();
                var gridColum2 = new ColumnDefinition();
                var gridColum3 = new ColumnDefinition();
                var gridColum4 = new ColumnDefinition();
                var TimeSLayout = new StackLayout();
                var viewBoxView = new BoxView();
                var labelDeptHour = new ExLabel();
                var labelArrvHour = new ExLabel();
                var labelFlightNumber = new ExLabel();
                var viewLayoutGrey1 = new BoxView();
                var SeatsSLayout = new StackLayout();
                var labelFlightSeatsNum = new ExLabelExtended();
                var converter = new DataTrigger(typeof(Label));
                var converterSetter = new Setter();
                var labelFlightSeats = new ExLabelExtended();
                var RequestsSLayout = new StackLayout();
                var labelFlightRequestsNum = new ExLabelExtended();
                var labelFlightRequests = new ExLabelExtended();

                // The scope is attached to this cell alone, so registering the same three names
                // for the next row does not collide with names registered for earlier rows.
                // StyleId mirrors each name on the element itself.
                Xamarin.Forms.Internals.INameScope cellNameScope = new Xamarin.Forms.Internals.NameScope();
                Xamarin.Forms.Internals.NameScope.SetNameScope(viewCell, cellNameScope);
                cellNameScope.RegisterName("TimeSLayout", TimeSLayout);
                TimeSLayout.StyleId = "TimeSLayout";
                cellNameScope.RegisterName("SeatsSLayout", SeatsSLayout);
                SeatsSLayout.StyleId = "SeatsSLayout";
                cellNameScope.RegisterName("RequestsSLayout", RequestsSLayout);
                RequestsSLayout.StyleId = "RequestsSLayout";

                viewCell.Height = 90;
                viewShadowFrame.HeightRequest = 74;
                viewShadowFrame.HorizontalOptions = LayoutOptions.FillAndExpand;
                viewShadowFrame.Padding = new Thickness(1);
                viewShadowFrame.Margin = new Thickness(10, 10);
                viewShadowFrame.CornerRadius = 3;
                viewShadowFrame.OutlineColor = (Color)GetResource("TabbTextMenuColor");
                viewShadowFrame.SetValue(ShadowFrame.HasElevationProperty, true);

                // Zero spacing lets the 1-unit separator columns sit flush against the content
                // columns.
                layoutGrid.ColumnSpacing = 0;
                layoutGrid.RowSpacing = 0;
                layoutGrid.HorizontalOptions = LayoutOptions.FillAndExpand;
                gridRow0.Height = new GridLength(1, GridUnitType.Star);
                layoutGrid.RowDefinitions.Add(gridRow0);
                // Two columns are an absolute 1 unit wide, and the remaining width is split
                // 22:37:39 among the three star columns. For example, a 300-unit grid leaves 298
                // units, which gives about 66.9, 112.5 and 118.6 units.
                gridColum0.Width = new GridLength(22, GridUnitType.Star);
                layoutGrid.ColumnDefinitions.Add(gridColum0);
                gridColum1.Width = new GridLength(1);
                layoutGrid.ColumnDefinitions.Add(gridColum1);
                gridColum2.Width = new GridLength(37, GridUnitType.Star);
                layoutGrid.ColumnDefinitions.Add(gridColum2);
                gridColum3.Width = new GridLength(1);
                layoutGrid.ColumnDefinitions.Add(gridColum3);
                gridColum4.Width = new GridLength(39, GridUnitType.Star);
                layoutGrid.ColumnDefinitions.Add(gridColum4);

                Grid.SetRow(TimeSLayout, 0);
                Grid.SetColumn(TimeSLayout, 0);
                TimeSLayout.Spacing = 0;
                TimeSLayout.Orientation = StackOrientation.Vertical;
                TimeSLayout.HorizontalOptions = LayoutOptions.Fill;

                // A 2-unit colored bar across the top of the time column, above the departure
                // time.
                viewBoxView.BackgroundColor = (Color)GetResource("YellowGardaria");
                viewBoxView.HeightRequest = 2;
                TimeSLayout.Children.Add(viewBoxView);

                labelDeptHour.Style = (Style)GetResource("ListView_Time_Label");
                labelDeptHour.SetBinding(Label.TextProperty, new Binding("DepartureTime"));
                // The top margin here and the bottom margin on the arrival label space the pair
                // from the bar above and from the flight number below.
                labelDeptHour.Margin = new Thickness(0, 5, 0, 0);
                TimeSLayout.Children.Add(labelDeptHour);

                labelArrvHour.Style = (Style)GetResource("ListView_Time_Label");
                labelArrvHour.Margin = new Thickness(0, 0, 0, 4);
                labelArrvHour.SetBinding(Label.TextProperty, new Binding("ArrivalTime"));
                TimeSLayout.Children.Add(labelArrvHour);

                labelFlightNumber.Style = (Style)GetResource("Travels_Grid_SmallLabelType");
                labelFlightNumber.SetBinding(Label.TextProperty, new Binding("FlightNumber"));
                TimeSLayout.Children.Add(labelFlightNumber);
                layoutGrid.Children.Add(TimeSLayout);

                // Grey separator in the first 1-unit column. It has no height request, so it
                // stretches to the full row height.
                Grid.SetRow(viewLayoutGrey1, 0);
                Grid.SetColumn(viewLayoutGrey1, 1);
                viewLayoutGrey1.BackgroundColor = (Color)GetResource("GreyShadow");
                layoutGrid.Children.Add(viewLayoutGrey1);

                Grid.SetRow(SeatsSLayout, 0);
                Grid.SetColumn(SeatsSLayout, 2);
                SeatsSLayout.Spacing = 0;
                // Both children expand. EndAndExpand on the number and StartAndExpand on the
                // caption pull them toward each other at the middle of the column, with the number
                // just above the caption.
                SeatsSLayout.VerticalOptions = LayoutOptions.FillAndExpand;
                SeatsSLayout.Orientation = StackOrientation.Vertical;
                SeatsSLayout.HorizontalOptions = LayoutOptions.Fill;

                labelFlightSeatsNum.SetBinding(Label.TextProperty, new Binding("AvailableSeats"));
                labelFlightSeatsNum.Style = (Style)GetResource("Travels_Grid_SeatsNumType");
                labelFlightSeatsNum.VerticalOptions = LayoutOptions.EndAndExpand;
                // When HasAvailableSeats matches "False", the trigger replaces the label's style
                // with the red variant, and when it stops matching, the style set above comes
                // back. The setter value is stored uncast, so a resource of the wrong type shows
                // up only when the trigger applies.
                converter.Binding = new Binding("HasAvailableSeats");
                converter.Value = "False";
                converterSetter.Property = VisualElement.StyleProperty;
                converterSetter.Value = GetResource("Travels_Grid_SeatsNumType_Red");
                converter.Setters.Add(converterSetter);
                labelFlightSeatsNum.Triggers.Add(converter);
                SeatsSLayout.Children.Add(labelFlightSeatsNum);

                // The caption text is resolved once, when the cell is created, and does not change
                // with the row's data.
                labelFlightSeats.Text = Translate("Travels_Select_Flight_Seats");
                labelFlightSeats.Style = (Style)GetResource("Travels_Grid_SmallLabelType");
                labelFlightSeats.VerticalOptions = LayoutOptions.StartAndExpand;
                SeatsSLayout.Children.Add(labelFlightSeats);
                layoutGrid.Children.Add(SeatsSLayout);

                Grid.SetRow(RequestsSLayout, 0);
                Grid.SetColumn(RequestsSLayout, 4);
                RequestsSLayout.Spacing = 0;
                RequestsSLayout.VerticalOptions = LayoutOptions.FillAndExpand;
                RequestsSLayout.Orientation = StackOrientation.Vertical;
                RequestsSLayout.HorizontalOptions = LayoutOptions.Fill;

                // Uses the same number-over-caption layout as the seats column but has no trigger,
                // so the request count always keeps the normal style.
                labelFlightRequestsNum.SetBinding(Label.TextProperty, new Binding("RequestedStandby"));
                labelFlightRequestsNum.Style = (Style)GetResource("Travels_Grid_SeatsNumType");
                labelFlightRequestsNum.VerticalOptions = LayoutOptions.EndAndExpand;
                RequestsSLayout.Children.Add(labelFlightRequestsNum);

                labelFlightRequests.Text = Translate("Travels_Select_Flight_Requested");
                labelFlightRequests.Style = (Style)GetResource("Travels_Grid_SmallLabelType");
                labelFlightRequests.VerticalOptions = LayoutOptions.StartAndExpand;
                RequestsSLayout.Children.Add(labelFlightRequests);
                layoutGrid.Children.Add(RequestsSLayout);

                // Nesting comes last, after every child is configured: the grid goes into the
                // frame, and the frame into the cell.
                viewShadowFrame.Content = layoutGrid;
                viewCell.View = viewShadowFrame;
                return viewCell;
            }

            /// <summary>
            /// Resources are read once, when the template loads, from the view's styles (then the
            /// application's), as the view's own XAML resources are. A missing key throws. A value
            /// of another type makes the caller's cast fail.
            /// </summary>
            private object GetResource(string key) {
                return root.GetResource(key);
            }

            /// <summary>
            /// Creates the translate markup extension with the key and asks it for a value with no
            /// service provider. The result is cast to string, so a non-string result makes the
            /// cast throw.
            /// </summary>
            private static string Translate(string key) {
                return (string)((IMarkupExtension)new StaffTranslateExtension { Text = key }).ProvideValue(null);
            }
        }
    }
}
