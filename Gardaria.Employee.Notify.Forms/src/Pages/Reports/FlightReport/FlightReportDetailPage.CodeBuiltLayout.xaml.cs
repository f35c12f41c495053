/*
 * Builds the flight report detail page in code: a header with the flight summary and pending
 * status, a scrolling list holding the flight section and three section views bound to
 * DepartureFacility, DepartureDelay and ArrivalFacility, a send button shown while HasChanges
 * holds, and a loading overlay. The overlay is added last to the one-cell root grid, so it covers
 * everything else while IsBusy is true. Bindings use paths relative to the page's binding context,
 * and all texts are translated once while the page is built.
 */
using System;
using System.Reflection;
using Gardaria.Employee.Forms.Controls;
using Gardaria.Employee.Forms.Controls.Base;
using Gardaria.Employee.Forms.Controls.Common;
using Gardaria.Employee.Forms.Controls.Layouts;
using Gardaria.Employee.Forms.Controls.Loading;
using Gardaria.Employee.Forms.Controls.Material;
using Gardaria.Employee.Forms.Controls.Material.Enums;
using Gardaria.Employee.Forms.Extensions;
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Gardaria.Employee.Notify.Forms.Pages.Reports.FlightReport.SectionViews;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports.FlightReport
{
    public partial class FlightReportDetailPage : BaseNotifyPage
    {
        /// <summary>
        /// Shared with the helpers below, so caption and value labels keep the same colors as the
        /// header.
        /// </summary>
        private static readonly Color DarkTextColor = new Color(0.2, 0.2, 0.2);
        /// <summary>
        /// Used for caption labels, while DarkTextColor is used for values and headings.
        /// </summary>
        private static readonly Color LightTextColor = new Color(0.6, 0.6, 0.6);

        /// <summary>
        /// Refers to the page itself, registered under the same name in the page's name scope.
        /// </summary>
        private FlightReportDetailPage Page;
        /// <summary>
        /// Refers to the scroll view of the report sections, registered as "ScrollViewContainer" in
        /// the name scope.
        /// </summary>
        private ScrollView ScrollViewContainer;

        public FlightReportDetailPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the page in code; the name scope and the Page and ScrollViewContainer fields must
        /// be set before the resources load, because styles and lookups that follow may refer to
        /// them.
        /// </summary>
        private void InitializeComponent()
        {
            var nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("Page", this);
            if (StyleId == null)
                StyleId = "Page";
            Page = this;

            var resources = new ResourceDictionary();
            Resources = resources;
            resources.SetAndLoadSource(
                new Uri("/Styles/GenericReportStyle.xaml;assembly=Gardaria.Employee.Notify.Forms", UriKind.RelativeOrAbsolute),
                "Styles/GenericReportStyle.xaml",
                typeof(FlightReportDetailPage).GetTypeInfo().Assembly,
                null);

            SetBinding(Gardaria.Employee.Forms.Pages.Base.MvxBasePage.BackButtonActionProperty, new Binding("CmdBack"));
            Title = Translate("FlightReport_Title");

            var wifiItem = new NavigationBarItem();
            wifiItem.SetBinding(NavigationBarItem.ImageNameProperty,
                new Binding("IsConnected", BindingMode.TwoWay, (IValueConverter)FindStaticResource("BoolToWifiImageSourceConverter")));
            wifiItem.SetBinding(MenuItem.CommandProperty, new Binding("WifiIconCommand"));
            NavigationBarItems.Add(wifiItem);

            var boolInverterConverter = (IValueConverter)FindStaticResource("BoolInverterConverter");

            var rootGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0)
            };
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            rootGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var mainLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = new OnIdiom<LayoutOptions> { Tablet = LayoutOptions.Center, Phone = LayoutOptions.FillAndExpand },
                WidthRequest = new OnIdiom<double> { Tablet = 514 }
            };

            // Header with flight summary and send status
            var headerLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(13, 21, 13, 0)
            };
            headerLayout.Children.Add(new Label
            {
                Text = Translate("FlightReport_FlightDetails"),
                TextColor = DarkTextColor,
                FontAttributes = FontAttributes.Bold,
                FontSize = 18
            });

            var flightRow = new StackLayout
            {
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Orientation = StackOrientation.Horizontal
            };
            var flightLabel = new Label
            {
                TextColor = DarkTextColor,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                FontAttributes = FontAttributes.Bold,
                FontSize = 16
            };
            flightLabel.SetBinding(Label.TextProperty, "FlightReport.FormattedFlight");
            flightRow.Children.Add(flightLabel);

            var pendingIndicator = new CircleView
            {
                HeightRequest = 10,
                WidthRequest = 10,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center
            };
            pendingIndicator.SetValue(CircleView.CircleHeightProperty, 10d);
            pendingIndicator.SetValue(CircleView.CircleWidthProperty, 10d);
            pendingIndicator.SetValue(CircleView.CircleColorProperty, new Color(1, 0.8, 0));
            pendingIndicator.SetBinding(VisualElement.IsVisibleProperty, "FlightReport.IsSent", converter: boolInverterConverter);
            flightRow.Children.Add(pendingIndicator);

            var pendingLabel = new Label
            {
                FontSize = 13,
                Text = Translate("FlightReport_Status_Pending_To_Send"),
                Margin = new Thickness(5, 0, 5, 0),
                TextColor = DarkTextColor,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End
            };
            pendingLabel.SetBinding(VisualElement.IsVisibleProperty, "FlightReport.IsSent", converter: boolInverterConverter);
            flightRow.Children.Add(pendingLabel);
            headerLayout.Children.Add(flightRow);

            var dateRow = new StackLayout
            {
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal
            };
            dateRow.Children.Add(new Label
            {
                Text = Translate("FlightReport_FlightDate"),
                TextColor = DarkTextColor,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                FontAttributes = FontAttributes.Bold,
                FontSize = 13
            });
            var dateLabel = new Label
            {
                FontSize = 13,
                TextColor = DarkTextColor,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End
            };
            dateLabel.SetBinding(Label.TextProperty, "FlightReport.FlightDateFormatted");
            dateRow.Children.Add(dateLabel);
            headerLayout.Children.Add(dateRow);
            mainLayout.Children.Add(headerLayout);

            // Scrollable report sections
            var scrollView = new ScrollView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            nameScope.RegisterName("ScrollViewContainer", scrollView);
            if (scrollView.StyleId == null)
                scrollView.StyleId = "ScrollViewContainer";
            ScrollViewContainer = scrollView;

            var sectionsLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(13, 16, 13, 16)
            };

            var flightSection = new SectionContainerWithImage
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                BackgroundColor = new Color(1, 1, 1)
            };
            flightSection.SetValue(BaseExpandableContainer.ContentPaddingProperty, new Thickness(8, 8, 8, 30));
            flightSection.SetValue(BaseExpandableContainer.BorderColorProperty, new Color(0.8, 0.8, 0.8));
            flightSection.SetValue(BaseExpandableContainer.IsHeaderSeparatorVisibleProperty, true);
            flightSection.SetValue(BaseExpandableContainer.HeaderPaddingProperty, new Thickness(15, 0, 15, 0));
            flightSection.SetValue(SectionContainer.HeaderHeightProperty, 48d);
            flightSection.SetBinding(SectionContainer.TitleTextProperty, "FlightReport.FormattedFlight");
            flightSection.SetValue(SectionContainer.TitleSizeProperty, 16d);
            flightSection.SetValue(SectionContainer.TitleFontAttributeProperty, FontAttributes.None);
            flightSection.SetBinding(SectionContainerWithImage.HeaderRightImageIsVisibleProperty, "FlightReport.IsSent");
            flightSection.SetBinding(BaseExpandableContainer.IsCollapsedProperty, "IsFlightSectionCollapsed", BindingMode.TwoWay);
            flightSection.SetValue(SectionContainerWithImage.HeaderRightImageProperty, "roundCheckBoxOkEnabled.svg");
            flightSection.SetValue(SectionContainer.TitleColorProperty, new Color(0.30196078431372547, 0.30196078431372547, 0.30196078431372547));
            flightSection.SetValue(SectionContainer.HeaderLeftImageIsVisibleProperty, true);
            flightSection.SetValue(SectionContainer.HeaderLeftImageProperty, "airplane.svg");

            var flightDetails = new StackLayout
            {
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            flightDetails.Children.Add(CreateCaptionLabel("FlightReport_FlightDate", new Thickness(0)));
            flightDetails.Children.Add(CreateValueLabel("FlightReport.FlightDateFormatted"));
            flightDetails.Children.Add(CreateCaptionLabel("FlightReport_FlightDeparture", new Thickness(0, 10, 0, 0)));
            flightDetails.Children.Add(CreateValueLabel("FlightReport.Departure"));
            flightDetails.Children.Add(CreateCaptionLabel("FlightReport_FlightArrival", new Thickness(0, 10, 0, 0)));
            flightDetails.Children.Add(CreateValueLabel("FlightReport.Arrival"));
            flightDetails.Children.Add(CreateCaptionLabel("FlightReport_FlightNumber", new Thickness(0, 10, 0, 0)));

            var flightNumberText = new FormattedString();
            var flightNumberSpan = new Span { FontSize = 17, TextColor = DarkTextColor };
            flightNumberSpan.SetBinding(Span.TextProperty, "FlightReport.FlightNumber");
            flightNumberText.Spans.Add(flightNumberSpan);
            var legCodeSpan = new Span { FontSize = 17, TextColor = DarkTextColor };
            legCodeSpan.SetBinding(Span.TextProperty, "FlightReport.LegCode");
            flightNumberText.Spans.Add(legCodeSpan);
            flightDetails.Children.Add(new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = 17,
                TextColor = DarkTextColor,
                FormattedText = flightNumberText
            });

            var aircraftCaption = CreateCaptionLabel("FlightReport_Aircraft", new Thickness(0, 10, 0, 0));
            aircraftCaption.SetBinding(VisualElement.IsVisibleProperty, "FlightReport.AircraftVisible");
            flightDetails.Children.Add(aircraftCaption);
            var aircraftLabel = CreateValueLabel("FlightReport.Aircraft");
            aircraftLabel.SetBinding(VisualElement.IsVisibleProperty, "FlightReport.AircraftVisible");
            flightDetails.Children.Add(aircraftLabel);

            flightSection.SetValue(BaseExpandableContainer.ContentContainerProperty, flightDetails);
            sectionsLayout.Children.Add(flightSection);

            var departureFacilityView = new FacilitySectionView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            departureFacilityView.SetBinding(BindableObject.BindingContextProperty, "DepartureFacility");
            departureFacilityView.TitleSection = Translate("FlightReportDetail_Departure_Facilities");
            sectionsLayout.Children.Add(departureFacilityView);

            var departureDelayView = new DelaySectionView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            departureDelayView.SetBinding(BindableObject.BindingContextProperty, "DepartureDelay");
            departureDelayView.TitleSection = Translate("FlightReportDetail_Departure_Delay");
            sectionsLayout.Children.Add(departureDelayView);

            var arrivalFacilityView = new FacilitySectionView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            arrivalFacilityView.SetBinding(BindableObject.BindingContextProperty, "ArrivalFacility");
            arrivalFacilityView.TitleSection = Translate("FlightReportDetail_Arrival_Facilities");
            sectionsLayout.Children.Add(arrivalFacilityView);

            scrollView.Content = sectionsLayout;
            mainLayout.Children.Add(scrollView);

            // Send button, shown only when there are changes
            var sendFrame = new Frame
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HasShadow = false,
                BackgroundColor = Color.White,
                VerticalOptions = LayoutOptions.End,
                Padding = new Thickness(0)
            };
            sendFrame.SetBinding(VisualElement.IsVisibleProperty, "HasChanges");

            var sendButton = new MaterialButton
            {
                Text = Translate("FlightReport_Send"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Size = MaterialButtonSize.Large,
                Type = MaterialButtonType.Contained,
                Margin = new OnIdiom<Thickness> { Tablet = new Thickness(60, 10, 60, 10), Phone = new Thickness(10) }
            };
            sendButton.SetBinding(MaterialButton.CommandProperty, "SendReportCommand");
            sendFrame.Content = sendButton;
            mainLayout.Children.Add(sendFrame);

            rootGrid.Children.Add(mainLayout);

            var loadingOverlay = new NewLoadingOverlay
            {
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            loadingOverlay.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");
            loadingOverlay.SetBinding(NewLoadingOverlay.TextProperty, "BusyText");
            loadingOverlay.SetBinding(NewLoadingOverlay.IsLoadingProperty, "IsBusy");
            rootGrid.Children.Add(loadingOverlay);

            Content = rootGrid;
        }

        /// <summary>
        /// The caption text is translated once, when the label is built.
        /// </summary>
        private static Label CreateCaptionLabel(string translationKey, Thickness margin)
        {
            return new Label
            {
                Margin = margin,
                FontSize = 12,
                TextColor = LightTextColor,
                Text = Translate(translationKey)
            };
        }

        private static Label CreateValueLabel(string bindingPath)
        {
            var label = new Label
            {
                FontSize = 17,
                TextColor = DarkTextColor
            };
            // The path is resolved against the binding context the label inherits, for example
            // "FlightReport.Departure".
            label.SetBinding(Label.TextProperty, bindingPath);
            return label;
        }

        private static string Translate(string key)
        {
            var extension = new EmployeeTranslateExtension { Text = key };
            // Runs the markup extension directly with no service provider, so the text is resolved
            // once here and does not follow a later language change.
            return (string)((Xamarin.Forms.Xaml.IMarkupExtension)extension).ProvideValue(null);
        }

        /// <summary>
        /// Looks in the page's own dictionary first, so its styles win, then in the application
        /// resources; returns null when neither holds the key, and the caller's cast then yields a
        /// null converter.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }
    }
}
