/*
 * Builds the row cell for the flight report page in code rather than XAML, and returns a new,
 * separate view tree on each call. CreateFlightReportCell assembles a header, a three-by-three
 * detail grid and a button row, then adds a separator line. The helper methods supply shared
 * pieces: circles, status rows, translated text and converters from the resource dictionaries.
 * Bindings that name no source resolve against the cell's BindingContext, which is the row item.
 * The details button is the one binding that reads from the page itself.
 */
#pragma warning disable RCS1213 // Remove unused member declaration.

using System;
using Gardaria.Employee.Forms.Controls;
using Gardaria.Employee.Forms.Controls.Cells;
using Gardaria.Employee.Forms.Controls.Common;
using Gardaria.Employee.Forms.Controls.Material;
using Gardaria.Employee.Forms.Controls.Material.Enums;
using Gardaria.Employee.Forms.Extensions;
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Gardaria.Employee.Notify.Forms.Converters.Reports.FlightReport.Delay;
using Gardaria.Employee.Notify.Forms.Converters.Reports.FlightReport.Facility;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports.FlightReport
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [QueryProperty(nameof(Id), "id")]
    public partial class FlightReportListPage : BaseNotifyPage
    {
        /// <summary>
        /// Shared by nearly every text element in the cell. Being static, one Color value serves
        /// all cells.
        /// </summary>
        private static readonly Color DarkTextColor = Color.FromHex("#333333");

        /// <summary>
        /// Creates a new cell each time it is called, because a view can belong to only one parent.
        /// The tree is root (padding) → content (header, detail grid, button grid) → separator.
        /// Apart from the details command, every binding path here is relative to the row item, so
        /// renaming a row property silently blanks the matching element.
        /// </summary>
        private ViewCell CreateFlightReportCell()
        {
            var cell = new NoSelectionCell { StyleId = "Cell" };

            // Looked up once and shared by both pending-state bindings. FindConverter fails if the
            // key exists in neither dictionary, so a missing resource stops cell creation rather
            // than leaving the binding unconverted.
            var boolInverterConverter = FindConverter("BoolInverterConverter");

            // Padding is 13 on the left and right, 16 on top and 0 at the bottom. The gap below
            // the content comes from the separator's 20 top margin instead.
            var root = new StackLayout
            {
                Spacing = 0,
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(13, 16, 13, 0)
            };

            var content = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0
            };

            var header = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0
            };

            // The title is made of four spans: a translated word, a space, FlightNumber and
            // LegCode. No space is placed between the last two, so a flight number "123" with leg
            // code "A" renders as "123A".
            var flightTitle = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = 18
            };
            // The styling repeats on every span because the label-level FontAttributes and
            // FontSize apply only to plain Text, not to spans in FormattedText.
            var formattedTitle = new FormattedString();
            formattedTitle.Spans.Add(new Span
            {
                Text = Translate("FlightReportList_Flight"),
                FontAttributes = FontAttributes.Bold,
                TextColor = DarkTextColor,
                FontSize = 18
            });
            formattedTitle.Spans.Add(new Span
            {
                Text = " ",
                FontAttributes = FontAttributes.Bold,
                TextColor = DarkTextColor,
                FontSize = 18
            });
            var flightNumberSpan = new Span
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = 18,
                TextColor = DarkTextColor
            };
            flightNumberSpan.SetBinding(Span.TextProperty, "FlightNumber");
            formattedTitle.Spans.Add(flightNumberSpan);
            var legCodeSpan = new Span
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = 18,
                TextColor = DarkTextColor
            };
            legCodeSpan.SetBinding(Span.TextProperty, "LegCode");
            formattedTitle.Spans.Add(legCodeSpan);
            flightTitle.FormattedText = formattedTitle;
            header.Children.Add(flightTitle);

            // Placed after the title in the same horizontal header with a 15-unit left gap. With
            // End alignment it still sits right after the title, since the header stack does not
            // stretch it.
            var formattedFlight = new Label
            {
                FontAttributes = FontAttributes.Bold,
                Margin = new Thickness(15, 0, 0, 0),
                FontSize = 18,
                HorizontalOptions = LayoutOptions.End,
                TextColor = DarkTextColor
            };
            formattedFlight.SetBinding(Label.TextProperty, "FormattedFlight");
            header.Children.Add(formattedFlight);

            // The yellow circle and the pending label that follows form one "pending to send"
            // indicator. Both bind to IsSent through the same inverter, so they appear together
            // only when IsSent is false.
            var pendingCircle = CreateCircle();
            pendingCircle.Margin = new Thickness(15, 0, 0, 0);
            pendingCircle.VerticalOptions = LayoutOptions.Center;
            pendingCircle.HorizontalOptions = LayoutOptions.End;
            pendingCircle.SetValue(CircleView.CircleColorProperty, Color.FromHex("#FFCC00"));
            pendingCircle.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSent", converter: boolInverterConverter));
            header.Children.Add(pendingCircle);

            var pendingLabel = new Label
            {
                Margin = new Thickness(5, 0, 0, 0),
                FontSize = 13,
                Text = Translate("FlightReport_Status_Pending_To_Send"),
                TextColor = DarkTextColor,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center
            };
            pendingLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSent", converter: boolInverterConverter));
            header.Children.Add(pendingLabel);

            content.Children.Add(header);

            // Three rows (headers, facility, delay) and three columns. Column 0 is Auto-sized for
            // the date and the icons. Columns 1 and 2 split the remaining width equally between
            // departure and arrival.
            var detailGrid = new Grid();
            detailGrid.RowDefinitions.Add(new RowDefinition());
            detailGrid.RowDefinitions.Add(new RowDefinition());
            detailGrid.RowDefinitions.Add(new RowDefinition());
            detailGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            detailGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            detailGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var flightDate = new Label
            {
                Margin = new Thickness(0, 8, 9, 0),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = DarkTextColor,
                FontSize = 12
            };
            flightDate.SetBinding(Label.TextProperty, "FlightDateFormatted");
            // No row or column is set, so the date takes the defaults of row 0, column 0. It
            // therefore sits in the icon column, to the left of the two headers.
            detailGrid.Children.Add(flightDate);

            var departureTitle = new Label
            {
                Margin = new Thickness(0, 8, 0, 0),
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = Color.Black,
                FontSize = 12,
                Text = Translate("FlightReportList_Departure")
            };
            Grid.SetRow(departureTitle, 0);
            Grid.SetColumn(departureTitle, 1);
            detailGrid.Children.Add(departureTitle);

            var arrivalTitle = new Label
            {
                Margin = new Thickness(0, 8, 0, 0),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.Black,
                FontSize = 12,
                Text = Translate("FlightReportList_Arrival")
            };
            Grid.SetRow(arrivalTitle, 0);
            Grid.SetColumn(arrivalTitle, 2);
            detailGrid.Children.Add(arrivalTitle);

            // Marks row 1 as the facility row. The 20×20 size request fixes the icon size, and
            // through that the width of the Auto column.
            var facilityIcon = new SvgImage
            {
                HorizontalOptions = LayoutOptions.Start,
                HeightRequest = 20,
                WidthRequest = 20,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            facilityIcon.SetValue(SvgImage.SvgNameProperty, "flight_facility.svg");
            Grid.SetRow(facilityIcon, 1);
            Grid.SetColumn(facilityIcon, 0);
            detailGrid.Children.Add(facilityIcon);

            // Each status layout pairs a coloured circle with a text label. Both are driven by the
            // same Status value through two converters, so the colour and the wording always come
            // from one source.
            var departureFacility = CreateStatusLayout();
            Grid.SetColumn(departureFacility, 1);
            Grid.SetRow(departureFacility, 1);
            var departureFacilityCircle = CreateCircle();
            departureFacilityCircle.HorizontalOptions = LayoutOptions.End;
            departureFacilityCircle.VerticalOptions = LayoutOptions.CenterAndExpand;
            // A path such as "FacilityDeparture.Status" is followed through the nested object. If
            // FacilityDeparture is null, the binding uses the target property's default instead of
            // throwing.
            departureFacilityCircle.SetBinding(CircleView.CircleColorProperty, new Binding("FacilityDeparture.Status", converter: new FlightReportFacilityStatusToColorConverter()));
            departureFacility.Children.Add(departureFacilityCircle);
            var departureFacilityLabel = new Label
            {
                FontSize = 13,
                TextColor = DarkTextColor,
                Margin = new Thickness(5, 0, 0, 0),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            departureFacilityLabel.SetBinding(Label.TextProperty, new Binding("FacilityDeparture.Status", converter: new FlightReportFacilityStatusToTextConverter()));
            departureFacility.Children.Add(departureFacilityLabel);
            detailGrid.Children.Add(departureFacility);

            var arrivalFacility = CreateStatusLayout();
            Grid.SetColumn(arrivalFacility, 2);
            Grid.SetRow(arrivalFacility, 1);
            var arrivalFacilityCircle = CreateCircle();
            arrivalFacilityCircle.HorizontalOptions = LayoutOptions.End;
            arrivalFacilityCircle.SetBinding(CircleView.CircleColorProperty, new Binding("FacilityArrival.Status", converter: new FlightReportFacilityStatusToColorConverter()));
            arrivalFacility.Children.Add(arrivalFacilityCircle);
            var arrivalFacilityLabel = new Label
            {
                FontSize = 13,
                TextColor = DarkTextColor,
                Margin = new Thickness(5, 0, 0, 0),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.End
            };
            arrivalFacilityLabel.SetBinding(Label.TextProperty, new Binding("FacilityArrival.Status", converter: new FlightReportFacilityStatusToTextConverter()));
            arrivalFacility.Children.Add(arrivalFacilityLabel);
            detailGrid.Children.Add(arrivalFacility);

            // Marks row 2 as the delay row, which uses the same icon sizing as the facility row
            // above it.
            var delayIcon = new SvgImage
            {
                HorizontalOptions = LayoutOptions.Start,
                HeightRequest = 20,
                WidthRequest = 20,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            delayIcon.SetValue(SvgImage.SvgNameProperty, "flight_delay.svg");
            Grid.SetRow(delayIcon, 2);
            Grid.SetColumn(delayIcon, 0);
            detailGrid.Children.Add(delayIcon);

            var departureDelay = CreateStatusLayout();
            Grid.SetColumn(departureDelay, 1);
            Grid.SetRow(departureDelay, 2);
            // Spanning columns 1 and 2 gives the single departure delay status the full width of
            // both departure and arrival. No arrival delay element is built in that row.
            Grid.SetColumnSpan(departureDelay, 2);
            var departureDelayCircle = CreateCircle();
            departureDelayCircle.HorizontalOptions = LayoutOptions.End;
            departureDelayCircle.VerticalOptions = LayoutOptions.CenterAndExpand;
            departureDelayCircle.SetBinding(CircleView.CircleColorProperty, new Binding("DepartureDelay.Status", converter: new FlightReportDelayStatusToColorConverter()));
            departureDelay.Children.Add(departureDelayCircle);
            var departureDelayLabel = new Label
            {
                FontSize = 13,
                TextColor = DarkTextColor,
                Margin = new Thickness(5, 0, 0, 0),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            departureDelayLabel.SetBinding(Label.TextProperty, new Binding("DepartureDelay.Status", converter: new FlightReportDelayStatusToTextConverter()));
            departureDelay.Children.Add(departureDelayLabel);
            detailGrid.Children.Add(departureDelay);

            content.Children.Add(detailGrid);

            var buttonGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // Two equal columns with the button placed in column 1. The button therefore fills the
            // right half, and column 0 stays empty only to push it over.
            buttonGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            buttonGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var detailsButton = new MaterialButton
            {
                Type = MaterialButtonType.Outlined,
                Size = MaterialButtonSize.Small,
                Text = Translate("FlightReportList_DetailsButton"),
                Margin = new Thickness(0, 17, 0, 0)
            };
            Grid.SetColumn(detailsButton, 1);
            // The source is the page, not the cell, because the cell's BindingContext is the row
            // item. The path walks to the page's BindingContext, then its DataContext, then the
            // command. The "." parameter on the next line passes the row item itself, so the
            // command knows which report was tapped.
            detailsButton.SetBinding(MaterialButton.CommandProperty, new Binding("BindingContext.DataContext.ReportDetailCommand", source: this));
            detailsButton.SetBinding(MaterialButton.CommandParameterProperty, ".");
            buttonGrid.Children.Add(detailsButton);

            content.Children.Add(buttonGrid);
            root.Children.Add(content);

            // A one-unit-high full-width line, 20 units below the content. It separates
            // consecutive rows, since root has no bottom padding.
            var separator = new BoxView
            {
                BackgroundColor = Color.FromHex("#DDDDDD"),
                HeightRequest = 1,
                Margin = new Thickness(0, 20, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            root.Children.Add(separator);

            cell.View = root;
            return cell;
        }

        /// <summary>
        /// Sets both the layout size request and the CircleHeight and CircleWidth properties to 10,
        /// so the drawn circle matches the space it takes up. Each call returns a new instance,
        /// because one circle cannot be placed in two layouts.
        /// </summary>
        private static CircleView CreateCircle()
        {
            var circle = new CircleView
            {
                HeightRequest = 10,
                WidthRequest = 10
            };
            circle.SetValue(CircleView.CircleHeightProperty, 10d);
            circle.SetValue(CircleView.CircleWidthProperty, 10d);
            return circle;
        }

        /// <summary>
        /// Horizontal with zero spacing. The gap between circle and text comes only from the 5-unit
        /// left margin on each label. EndAndExpand pushes the pair toward the bottom of its grid
        /// cell.
        /// </summary>
        private static StackLayout CreateStatusLayout()
        {
            return new StackLayout
            {
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.EndAndExpand
            };
        }

        /// <summary>
        /// Uses the translation markup extension directly, outside XAML, by calling ProvideValue
        /// with no service provider. The string cast throws if the extension yields a non-string
        /// value, and passes a null through unchanged.
        /// </summary>
        private static string Translate(string key)
        {
            var extension = new EmployeeTranslateExtension { Text = key };
            return (string)((IMarkupExtension)extension).ProvideValue(null);
        }

        /// <summary>
        /// Searches the page's own resources first, then falls back to the application-wide
        /// dictionary. The cast throws if the stored value is not an IValueConverter.
        /// </summary>
        private IValueConverter FindConverter(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return (IValueConverter)value;
            }

            // Unlike TryGetValue above, this indexer fails when the key is absent rather than
            // returning null.
            return (IValueConverter)Application.Current.Resources[key];
        }
    }
}
