/*
 * Builds the whole view in code instead of from XAML: a route header grid with the travel type,
 * the origin and destination airports and a plane icon, a horizontal day picker, a three-column
 * header, and a content grid in which an error panel, a pull-to-refresh flight list and a loading
 * overlay share one cell and are shown through bindings. Every binding reads from the view's
 * BindingContext, except the two images, which bind to this view itself. The item templates are
 * set last, once every container they reference exists.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading.Svg.Forms;
using Gardaria.Employee.Forms.Controls.Common;
using Gardaria.Employee.Staff.Forms.Extensions;
using Gardaria.Employee.Forms.Behaviors;
using Gardaria.Employee.Forms.Controls.Loading;
using Gardaria.Employee.Staff.Forms.Controls.HorizontalListView;
using Gardaria.Employee.Forms.Controls.Layouts;
using Gardaria.Employee.Staff.Forms.Styles;
using FFImageLoading.Forms;
using ListView = Xamarin.Forms.ListView;

namespace Gardaria.Employee.Staff.Forms.Pages.Travels.RequestStandby.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TravelsSelectFlightContentView : ContentView
    {
        /// <summary>
        /// Set to this view itself at the start of InitializeComponent.
        /// </summary>
        private TravelsSelectFlightContentView TravelsSelectFlight;
        private ExLabelExtended StandbyType;
        private ExLabelExtended OriginAirportNameLabel;
        private ExLabelExtended OriginAirportIataLabel;
        private SvgCachedImage img;
        private ExLabelExtended DestinationAirportNameLabel;
        private ExLabelExtended DestinationAirportIataLabel;
        private HorizontalScrollView ScrollView;
        private SvgCachedImage imgNoFlights;
        private ListView FlightsListView;

        private async void OnFlightTapped(object sender, System.EventArgs e)
        {
            Console.WriteLine("I TAP " + sender + "    " + e);
        }

        /// <summary>
        /// The day and flight templates are assigned only after the layout tree exists, because
        /// each loader's parentValues holds those containers.
        /// </summary>
        private void InitializeComponent()
        {
            Resources = new ResourceDictionary { MergedWith = typeof(TravelsStyle) };

            TravelsSelectFlight = this;
            if (StyleId == null)
            {
                StyleId = "TravelsSelectFlight";
            }

            // Route header
            var flightInfoGrid = new Grid
            {
                ColumnSpacing = 10,
                RowSpacing = 0,
                Padding = new Thickness(15, 15, 15, 10)
            };
            flightInfoGrid.RowDefinitions.Add(new RowDefinition { Height = 20 });
            flightInfoGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            flightInfoGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            flightInfoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(4, GridUnitType.Star) });
            flightInfoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            flightInfoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(4, GridUnitType.Star) });

            StandbyType = new ExLabelExtended
            {
                StyleId = "StandbyType",
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Style = (Style)GetResource("RegularLabelMedium")
            };
            StandbyType.SetBinding(Label.TextProperty, new Binding("TravelType", converter: (IValueConverter)GetResource("TravelTypeEnumToStringConverter")));
            flightInfoGrid.Children.Add(StandbyType, 0, 3, 0, 1);

            OriginAirportNameLabel = new ExLabelExtended
            {
                StyleId = "OriginAirportNameLabel",
                VerticalOptions = LayoutOptions.End,
                HorizontalTextAlignment = TextAlignment.Center,
                Style = (Style)GetResource("RegularLabelMedium")
            };
            OriginAirportNameLabel.SetBinding(Label.TextProperty, "OriginAirportName");
            flightInfoGrid.Children.Add(OriginAirportNameLabel, 0, 1);

            OriginAirportIataLabel = new ExLabelExtended
            {
                StyleId = "OriginAirportIataLabel",
                HorizontalTextAlignment = TextAlignment.Center,
                Style = (Style)GetResource("RegularLabelVeryBig")
            };
            OriginAirportIataLabel.SetBinding(Label.TextProperty, "OriginAirportIata");
            flightInfoGrid.Children.Add(OriginAirportIataLabel, 0, 2);

            img = new SvgCachedImage
            {
                StyleId = "img",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HeightRequest = 26,
                WidthRequest = 26
            };
            img.SetBinding(CachedImage.SourceProperty, new Binding("StandbyPlaneImage", converter: (IValueConverter)GetResource("StaffStringToImageSourceConverter"), source: this));
            flightInfoGrid.Children.Add(img, 1, 2, 1, 3);

            DestinationAirportNameLabel = new ExLabelExtended
            {
                StyleId = "DestinationAirportNameLabel",
                VerticalOptions = LayoutOptions.End,
                HorizontalTextAlignment = TextAlignment.Center,
                Style = (Style)GetResource("RegularLabelMedium")
            };
            DestinationAirportNameLabel.SetBinding(Label.TextProperty, "DestinationAirportName");
            flightInfoGrid.Children.Add(DestinationAirportNameLabel, 2, 1);

            DestinationAirportIataLabel = new ExLabelExtended
            {
                StyleId = "DestinationAirportIataLabel",
                HorizontalTextAlignment = TextAlignment.Center,
                Style = (Style)GetResource("RegularLabelVeryBig")
            };
            DestinationAirportIataLabel.SetBinding(Label.TextProperty, "DestinationAirportIata");
            flightInfoGrid.Children.Add(DestinationAirportIataLabel, 2, 2);

            var headerLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.Fill,
                Spacing = 0,
                BackgroundColor = Color.Transparent
            };
            headerLayout.Children.Add(flightInfoGrid);

            // Day picker
            var daysLayout = new StackLayout { Spacing = 0 };
            ScrollView = new HorizontalScrollView
            {
                StyleId = "ScrollView",
                Orientation = ScrollOrientation.Horizontal,
                Padding = new Thickness(0)
            };
            ScrollView.SetBinding(HorizontalScrollView.ItemsSourceProperty, "Days");
            ScrollView.SetBinding(HorizontalScrollView.CenteredItemProperty, "CenteredItem");
            ScrollView.SetBinding(HorizontalScrollView.SelectedCommandProperty, "CmdDaySelected");
            daysLayout.Children.Add(ScrollView);
            headerLayout.Children.Add(daysLayout);

            // Column headers
            var columnsHeaderLayout = new StackLayout
            {
                BackgroundColor = (Color)GetResource("GreyBlack"),
                Spacing = 0
            };
            columnsHeaderLayout.Children.Add(new BoxView
            {
                BackgroundColor = (Color)GetResource("YellowGardaria"),
                HeightRequest = 3
            });

            var columnsHeaderGrid = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 0,
                Padding = new Thickness(10, 0)
            };
            columnsHeaderGrid.RowDefinitions.Add(new RowDefinition { Height = 30 });
            columnsHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(22, GridUnitType.Star) });
            columnsHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = 1 });
            columnsHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(37, GridUnitType.Star) });
            columnsHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = 1 });
            columnsHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(39, GridUnitType.Star) });

            columnsHeaderGrid.Children.Add(new ExLabel
            {
                Text = Translate("Travels_SelectFlights_Time_Header"),
                Style = (Style)GetResource("Travels_Grid_HeadersLabelType"),
                BackgroundColor = Color.Transparent
            }, 0, 0);
            columnsHeaderGrid.Children.Add(new BoxView { BackgroundColor = Color.White }, 1, 0);
            columnsHeaderGrid.Children.Add(new ExLabel
            {
                Text = Translate("Travels_SelectFlights_Disponibility_Header"),
                Style = (Style)GetResource("Travels_Grid_HeadersLabelType"),
                BackgroundColor = Color.Transparent
            }, 2, 0);
            columnsHeaderGrid.Children.Add(new BoxView { BackgroundColor = Color.White }, 3, 0);
            columnsHeaderGrid.Children.Add(new ExLabel
            {
                Text = Translate("Travels_SelectFlights_Standby_Header"),
                Style = (Style)GetResource("Travels_Grid_HeadersLabelType"),
                BackgroundColor = Color.Transparent
            }, 4, 0);

            columnsHeaderLayout.Children.Add(columnsHeaderGrid);
            headerLayout.Children.Add(columnsHeaderLayout);

            // Content: error message, flight list and loading overlay
            var contentGrid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White
            };

            var errorLayout = new StackLayout
            {
                Spacing = 0,
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(25)
            };
            errorLayout.SetBinding(VisualElement.IsVisibleProperty, "IsErrorLabelVisible");

            var errorMessagesLayout = new StackLayout { Margin = new Thickness(25, 15, 25, 15) };
            var errorDescriptionLabel = new ExLabel { Style = (Style)GetResource("LabelErrorNoFlights") };
            errorDescriptionLabel.SetBinding(Label.TextProperty, "ErrorMessageDescription");
            errorMessagesLayout.Children.Add(errorDescriptionLabel);
            var errorTryAgainLabel = new ExLabel { Style = (Style)GetResource("LabelErrorNoFlights") };
            errorTryAgainLabel.SetBinding(Label.TextProperty, "ErrorMessageTryAgain");
            errorMessagesLayout.Children.Add(errorTryAgainLabel);
            errorLayout.Children.Add(errorMessagesLayout);

            imgNoFlights = new SvgCachedImage
            {
                StyleId = "imgNoFlights",
                Margin = new Thickness(24, 0)
            };
            imgNoFlights.SetBinding(CachedImage.SourceProperty, new Binding("NoFlightsAvailableImage", converter: (IValueConverter)GetResource("StaffStringToImageSourceConverter"), source: this));
            errorLayout.Children.Add(imgNoFlights);
            contentGrid.Children.Add(errorLayout);

            var refreshLayout = new PullToRefreshLayout();
            refreshLayout.SetValue(PullToRefreshLayout.IsPullToRefreshEnabledProperty, true);
            refreshLayout.SetBinding(PullToRefreshLayout.RefreshCommandProperty, "CmdRefreshFlights");
            refreshLayout.SetBinding(PullToRefreshLayout.IsRefreshingProperty, "IsRefreshing");

            FlightsListView = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                StyleId = "FlightsListView",
                HasUnevenRows = true,
                BackgroundColor = Color.Transparent,
                SeparatorVisibility = SeparatorVisibility.None,
                SelectionMode = ListViewSelectionMode.None,
                RowHeight = 90,
                Header = new StackLayout { HeightRequest = 5 },
                Footer = new StackLayout { HeightRequest = 5 }
            };
            FlightsListView.SetBinding(ListView.ItemsSourceProperty, "FlightList");

            var flightSelectedBehavior = new EventToCommandBehavior();
            flightSelectedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "CmdFlightSelected");
            flightSelectedBehavior.SetValue(EventToCommandBehavior.EventNameProperty, "ItemTapped");
            flightSelectedBehavior.EventArgsConverter = (IValueConverter)GetResource("ItemTappedEventArgsConverter");
            FlightsListView.Behaviors.Add(flightSelectedBehavior);

            refreshLayout.Content = FlightsListView;
            contentGrid.Children.Add(refreshLayout);

            var loadingOverlay = new LoadingOverlay();
            loadingOverlay.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");
            loadingOverlay.Text = Translate("Travels_Loading");
            loadingOverlay.SetBinding(LoadingOverlay.IsLoadingProperty, "IsBusy");
            contentGrid.Children.Add(loadingOverlay);

            var rootLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0
            };
            rootLayout.Children.Add(headerLayout);
            rootLayout.Children.Add(contentGrid);

            // Item templates
            var daysTemplateLoader = new DaysItemTemplate { root = this };
            var daysTemplate = new DataTemplate(daysTemplateLoader.LoadDataTemplate);
            daysTemplateLoader.parentValues = new object[] { daysTemplate, ScrollView, daysLayout, headerLayout, rootLayout, this };
            ScrollView.SetValue(HorizontalScrollView.ItemTemplateProperty, daysTemplate);

            var flightsTemplateLoader = new FlightsItemTemplate { root = this };
            var flightsTemplate = new DataTemplate(flightsTemplateLoader.LoadDataTemplate);
            flightsTemplateLoader.parentValues = new object[] { flightsTemplate, FlightsListView, refreshLayout, contentGrid, rootLayout, this };
            FlightsListView.ItemTemplate = flightsTemplate;

            Content = rootLayout;
        }

        /// <summary>
        /// Every style, colour and converter in InitializeComponent is fetched through here, so a
        /// key missing from both dictionaries throws while the view is being built.
        /// </summary>
        private object GetResource(string key)
        {
            // Resources is merged with TravelsStyle, so that style's keys are found here before
            // the application fallback.
            if (Resources.TryGetValue(key, out var value))
            {
                return value;
            }
            // Keys missing from the merged page dictionary fall back to the application
            // dictionary, whose indexer throws KeyNotFoundException when the key is absent there
            // too.
            return Application.Current.Resources[key];
        }

        private static string Translate(string key)
        {
            // ProvideValue is called with a null service provider, so the extension must not
            // depend on XAML context; a non-string result becomes null.
            return ((IMarkupExtension)new StaffTranslateExtension { Text = key }).ProvideValue(null) as string;
        }
    }
}
