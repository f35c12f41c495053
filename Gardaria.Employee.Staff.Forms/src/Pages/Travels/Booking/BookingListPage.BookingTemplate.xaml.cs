/*
 * Builds in code a list cell for one booking item: a shadowed, rounded frame stacking a
 * three-column header (date, PNR, status), a separator, a flight cell with route and times, and a
 * three-column footer (travel type, flight type, status icon that accepts taps). Every color,
 * style and converter is fetched through GetStaticResource, so the page and application resource
 * dictionaries must already hold those keys when LoadDataTemplate runs, or it throws. Bindings
 * resolve against the cell's own booking item, except the tap command, which is taken from the
 * list view's binding context. BookingStatus alone feeds four converters: frame elevation, status
 * text, status color and the icon source.
 */
using System.Collections.Generic;
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using MvvmCross.Forms.Presenters.Attributes;
using Gardaria.Employee.Forms.Controls.Common;
using Gardaria.Employee.Staff.Forms.Controls.Cells;
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Pages.Travels.Booking
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    [MvxContentPagePresentation (WrapInNavigationPage = true, NoHistory = false, Title = "Bookings.trip_selected")]
    public partial class BookingListPage : BaseStaffPage
    {
        /// <summary>
        /// Looks a key up in the page's own Resources first, then in the application-wide
        /// dictionary, so a page-level entry overrides an application entry with the same key.
        /// </summary>
        private object GetStaticResource (string key)
        {
            if (Resources != null && Resources.TryGetValue (key, out var value))
                return value;
            // The null-conditional on Application.Current lets the lookup fall through to the
            // exception instead of a NullReferenceException when no application object exists.
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue (key, out value))
                return value;
            // A missing key fails loudly here rather than returning null, which the caller's casts
            // would otherwise turn into a later cast or null error far from the cause.
            throw new KeyNotFoundException ($"StaticResource not found for key {key}");
        }

        /// <summary>
        /// Assembles the cell bottom-up and attaches each layer to its parent; the frame becomes
        /// the cell's View only at the end. The return type is object, but the value is always the
        /// ViewCell built here.
        /// </summary>
        private object LoadDataTemplate ()
        {
            // The row height of 140 is the frame's 130 request plus its top and bottom margins of
            // 7 each (130 + 14 = 144), so the frame slightly exceeds the fixed row height.
            var cell = new ViewCell { Height = 140d };

            var frame = new ShadowFrame
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness (10d, 7d, 10d, 7d),
                Padding = new Thickness (0d),
                HasShadow = true,
                HeightRequest = 130d
            };
            // These casts assume the resource under each key is a Color; a key holding another
            // type throws InvalidCastException.
            frame.BackgroundColor = (Color)GetStaticResource ("White");
            frame.OutlineColor = (Color)GetStaticResource ("TabbTextMenuColor");
            frame.CornerRadius = 5f;
            // Elevation is fixed at 2, while HasElevation follows the booking status through a
            // converter. The shadow depth is therefore constant, and only whether it shows varies
            // per item.
            frame.SetValue (ShadowFrame.ElevationProperty, 2f);
            frame.SetBinding (ShadowFrame.HasElevationProperty,
                new Binding ("BookingStatus", converter: (IValueConverter)GetStaticResource ("TravelsStatusEnumToBoolSendedConverter")));

            var stackLayoutOutbound = new StackLayout { StyleId = "StackLayoutOutbound", Spacing = 0d };

            // Row 0 takes the remaining height (star) and row 1 sizes to content, but every label
            // below is placed in row 0, so the Auto row stays empty.
            var gridTitle = new Grid
            {
                StyleId = "GridTitle",
                Margin = new Thickness (0d),
                ColumnSpacing = 0d,
                BackgroundColor = new Color (0.9686274528503418, 0.9686274528503418, 0.9686274528503418, 1d),
                HeightRequest = 50d,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Auto }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };

            var dateLabel = new ExLabel
            {
                Margin = new Thickness (10d, 5d, 0d, 0d),
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start
            };
            // Row and column are attached properties read by the parent grid, so setting them
            // before the label is added still takes effect.
            Grid.SetRow (dateLabel, 0);
            Grid.SetColumn (dateLabel, 0);
            dateLabel.SetBinding (Label.TextProperty, new Binding ("FlightDate"));
            dateLabel.TextColor = (Color)GetStaticResource ("GreyBlack");
            // Assigning Style after TextColor keeps the explicit color, because a locally set
            // value wins over a style setter on the same property.
            dateLabel.Style = (Style)GetStaticResource ("LabelFourteen");
            gridTitle.Children.Add (dateLabel);

            var pnrLabel = new ExLabel
            {
                Margin = new Thickness (10d, 5d, 0d, 0d),
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            Grid.SetRow (pnrLabel, 0);
            Grid.SetColumn (pnrLabel, 1);
            pnrLabel.SetBinding (Label.TextProperty, new Binding ("PNR"));
            pnrLabel.TextColor = (Color)GetStaticResource ("DarkYellow");
            pnrLabel.Style = (Style)GetStaticResource ("LabelFourteenMedium");
            gridTitle.Children.Add (pnrLabel);

            // Tail truncation keeps a long converted status string inside the right third of the
            // header instead of wrapping it under the fixed 50-unit height.
            var statusLabel = new ExLabel
            {
                Margin = new Thickness (0d, 5d, 10d, 0d),
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.End,
                LineBreakMode = LineBreakMode.TailTruncation
            };
            Grid.SetRow (statusLabel, 0);
            Grid.SetColumn (statusLabel, 2);
            // Text and TextColor are both bound to BookingStatus through separate converters, so a
            // status change updates the wording and its color together.
            statusLabel.SetBinding (Label.TextProperty,
                new Binding ("BookingStatus", converter: (IValueConverter)GetStaticResource ("TravelsStatusEnumToStringConverter")));
            statusLabel.SetBinding (Label.TextColorProperty,
                new Binding ("BookingStatus", converter: (IValueConverter)GetStaticResource ("TravelsStatusEnumToColorConverter")));
            statusLabel.Style = (Style)GetStaticResource ("LabelFourteenMedium");
            gridTitle.Children.Add (statusLabel);

            stackLayoutOutbound.Children.Add (gridTitle);

            var separator = new BoxView ();
            separator.Style = (Style)GetStaticResource ("DarkSeparator");
            separator.HorizontalOptions = LayoutOptions.FillAndExpand;
            separator.VerticalOptions = LayoutOptions.Start;
            stackLayoutOutbound.Children.Add (separator);

            // The grid wraps the single flight cell with zero spacing, so it adds no gaps around
            // it.
            var contentGrid = new Grid { RowSpacing = 0d, ColumnSpacing = 0d };

            // BackgroundColorCell is assigned once and not bound, so every row shares the same
            // cell background.
            var contentCell = new FlightCell { StyleId = "ContentCell" };
            contentCell.BackgroundColorCell = (Color)GetStaticResource ("White");
            contentCell.SetBinding (FlightCell.OriginAirportNameProperty, new Binding ("OriginDisplayText"));
            contentCell.SetBinding (FlightCell.OriginAirportIataProperty, new Binding ("OriginAirportName"));
            contentCell.SetBinding (FlightCell.FlightArrivalTimeProperty, new Binding ("ArrivalTime"));
            contentCell.SetBinding (FlightCell.FlightTypeProperty, new Binding ("FlightType"));
            contentCell.SetBinding (FlightCell.DestinationAirportNameProperty, new Binding ("DestinationDisplayText"));
            contentCell.SetBinding (FlightCell.DestinationAirportIataProperty, new Binding ("DestinationAirportName"));
            contentCell.SetBinding (FlightCell.FlightDepartureTimeProperty, new Binding ("DepartureTime"));
            contentGrid.Children.Add (contentCell);

            stackLayoutOutbound.Children.Add (contentGrid);

            // The three equal star columns split the footer into thirds. The 15 top padding within
            // the 33 height request leaves little vertical room, and the labels are centered
            // inside it.
            var gridTypeBooking = new Grid
            {
                StyleId = "GridTypeBooking",
                Padding = new Thickness (10d, 15d, 10d, 10d),
                ColumnSpacing = 0d,
                HeightRequest = 33d,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Star }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };

            var travelTypeLabel = new ExLabel ();
            Grid.SetRow (travelTypeLabel, 0);
            Grid.SetColumn (travelTypeLabel, 0);
            travelTypeLabel.SetBinding (Label.TextProperty,
                new Binding ("TravelType", converter: (IValueConverter)GetStaticResource ("TravelTypeEnumToStringConverter")));
            travelTypeLabel.VerticalOptions = LayoutOptions.Center;
            travelTypeLabel.HorizontalTextAlignment = TextAlignment.Start;
            travelTypeLabel.TextColor = (Color)GetStaticResource ("GreyBlack");
            travelTypeLabel.Style = (Style)GetStaticResource ("LabelFourteen");
            gridTypeBooking.Children.Add (travelTypeLabel);

            var flightTypeLabel = new ExLabel ();
            Grid.SetRow (flightTypeLabel, 0);
            Grid.SetColumn (flightTypeLabel, 1);
            flightTypeLabel.SetBinding (Label.TextProperty,
                new Binding ("FlightType", converter: (IValueConverter)GetStaticResource ("FlightTypeEnumToStringConverter")));
            flightTypeLabel.VerticalOptions = LayoutOptions.Center;
            flightTypeLabel.HorizontalTextAlignment = TextAlignment.Center;
            flightTypeLabel.TextColor = (Color)GetStaticResource ("GreyBlack");
            flightTypeLabel.Style = (Style)GetStaticResource ("LabelFourteen");
            gridTypeBooking.Children.Add (flightTypeLabel);

            var imgDeleteBooking = new SvgCachedImage
            {
                StyleId = "ImgDeleteBooking",
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 16d,
                WidthRequest = 20d
            };
            Grid.SetRow (imgDeleteBooking, 0);
            Grid.SetColumn (imgDeleteBooking, 2);
            // The icon image itself is chosen from BookingStatus by a converter, so which picture
            // appears depends on the status alone.
            imgDeleteBooking.SetBinding (CachedImage.SourceProperty,
                new Binding ("BookingStatus", converter: (IValueConverter)GetStaticResource ("TravelsStatusEnumToImageConverter")));

            var deleteTap = new TapGestureRecognizer ();
            // The cell's BindingContext is the booking item, which does not hold the command, so
            // the binding goes through BookingListView's BindingContext to reach
            // CmdDeleteBookingDraft.
            deleteTap.SetBinding (TapGestureRecognizer.CommandProperty,
                new Binding ("BindingContext.CmdDeleteBookingDraft", source: BookingListView));
            // The path "." passes the whole booking item as the command parameter, so the command
            // receives the tapped row's item, not a property of it.
            deleteTap.SetBinding (TapGestureRecognizer.CommandParameterProperty, new Binding ("."));
            imgDeleteBooking.GestureRecognizers.Add (deleteTap);
            gridTypeBooking.Children.Add (imgDeleteBooking);

            stackLayoutOutbound.Children.Add (gridTypeBooking);

            // The frame holds a single child, so the outer stack layout carries all sections in
            // order: header, separator, flight content, footer.
            frame.Content = stackLayoutOutbound;
            cell.View = frame;
            return cell;
        }
    }
}
