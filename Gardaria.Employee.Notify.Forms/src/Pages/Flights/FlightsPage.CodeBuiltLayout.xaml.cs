/*
 * Builds the flights page in code as a two-row grid. The top row is a filter bar with a date area,
 * a picker, a validated entry and a load button. The bottom row is a pull-to-refresh flight list,
 * and a loading overlay spans both rows. Everything is bound to view-model properties by name. The
 * constructor sends analytics before building the layout, and the key controls are registered in
 * the page's name scope.
 */
using MvvmCross;
using MvvmCross.Forms.Views;
using Gardaria.Employee.Forms.Behaviors;
using Gardaria.Employee.Forms.Controls.Common;
using Gardaria.Employee.Forms.Controls.Loading;
using Gardaria.Employee.Forms.Converters;
using Gardaria.Employee.Forms.Pages.Base;
using Gardaria.Employee.MVVM.CrossCutting.Services.Tracking;
using Gardaria.Employee.MVVM.Models.Enums;
using Gardaria.Employee.MVVM.Services.Device;
using Gardaria.Employee.Notify.Forms.Extensions;
using Gardaria.Employee.Notify.Forms.Styles;
using Gardaria.Employee.Notify.Services.Helpers;
using Gardaria.Employee.Notify.Services.Tracker;
using Gardaria.Employee.Resources;
using Gardaria.Employee.Services.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using iOSSpecific = Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace Gardaria.Employee.Notify.Forms.Pages.Flights
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FlightsPage : DropDownPage
    {
        private FlightsPage This;
        private StackLayout FilterLayout;
        private StackLayout myCustomDate;
        private Picker myPicker;
        private Entry EntryFilter;
        private Button ButtonflightsList;

        public FlightsPage()
        {
            // The tracked click differs when the app was reached from the onboarding steps.
            AnalyticsTracker flightsListTracker = ActualVisitHelper.GetApplicationIsFromSteps() ? AnalyticsTracker.OnboardingFlightChecked : AnalyticsTracker.ListLastFlights;

            var device = Mvx.Resolve<IDeviceService>();
            var analyticsService = Mvx.Resolve<IAnalyticsService>();
            analyticsService.TrackView(ScreenTracker.Flights, device.GetIdfa());
            analyticsService.TrackCustomClickAsync(flightsListTracker);

            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Resources = new ResourceDictionary { MergedWith = typeof(FlightsStyle) };

            SetValue(DropDownPage.CurrentApplicationProperty, CurrentApplicationEnum.Notify);
            SetBinding(DropDownPage.CmdGoStaffProperty, "CmdGoStaff");
            SetBinding(DropDownPage.CmdGoNotifyProperty, "CmdGoNotify");

            var menuTextStyle = (Style)Resources["FlightsListMenuTextStyle"];

            var grid = new Grid { RowSpacing = 0d };
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

            FilterLayout = new StackLayout
            {
                Spacing = 0d,
                Padding = new Thickness(10d),
                BackgroundColor = (Color)Resources["FlightsMenuColor"]
            };
            Grid.SetRow(FilterLayout, 0);

            var filtersRow = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal
            };

            var dateColumn = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0d
            };
            dateColumn.Children.Add(new ExLabel
            {
                Margin = new Thickness(0d),
                Text = Translate("FlightPage_DATA"),
                Style = menuTextStyle
            });
            myCustomDate = new StackLayout
            {
                Margin = new Thickness(0d),
                Padding = new Thickness(0d),
                Orientation = StackOrientation.Vertical
            };
            dateColumn.Children.Add(myCustomDate);
            filtersRow.Children.Add(dateColumn);

            var filterByColumn = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0d
            };
            filterByColumn.Children.Add(new ExLabel
            {
                Margin = new Thickness(0d),
                Text = Translate("FlightPage_FILTERBY"),
                Style = menuTextStyle
            });
            myPicker = new Picker { HorizontalOptions = LayoutOptions.FillAndExpand };
            myPicker.SetBinding(Picker.ItemsSourceProperty, "Filter");
            myPicker.SetValue(iOSSpecific.Picker.UpdateModeProperty, iOSSpecific.UpdateMode.WhenFinished);
            myPicker.SetBinding(Picker.SelectedIndexProperty, "FilterSelectedIndex");
            filterByColumn.Children.Add(myPicker);
            filtersRow.Children.Add(filterByColumn);

            var filterEntryColumn = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0d
            };
            filterEntryColumn.SetBinding(VisualElement.IsVisibleProperty, "ShowFilter");
            var filterExampleLabel = new ExLabel
            {
                Margin = new Thickness(0d),
                Style = menuTextStyle
            };
            filterExampleLabel.SetBinding(Label.TextProperty, new Binding("FilterPlaceHolder", stringFormat: "Ej. {0}"));
            filterEntryColumn.Children.Add(filterExampleLabel);

            EntryFilter = new Entry
            {
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                TextTransform = TextTransform.Uppercase
            };
            EntryFilter.SetBinding(InputView.MaxLengthProperty, "EntryLength", BindingMode.TwoWay);
            EntryFilter.SetBinding(Entry.PlaceholderProperty, "FilterPlaceHolder");
            EntryFilter.SetBinding(InputView.KeyboardProperty, "FilterKeyPad");
            EntryFilter.SetBinding(Entry.TextProperty, "UpdateFilter", BindingMode.TwoWay);
            var numberValidation = new NumberValidationBehavior();
            numberValidation.SetBinding(NumberValidationBehavior.CheckNumberProperty, "EntryCheckNumber", BindingMode.TwoWay);
            EntryFilter.Behaviors.Add(numberValidation);
            var licensePlateValidation = new LicensePlateValidationBehavior();
            licensePlateValidation.SetBinding(LicensePlateValidationBehavior.CheckLicensePlateProperty, "EntryCheckLicensePlate", BindingMode.TwoWay);
            EntryFilter.Behaviors.Add(licensePlateValidation);
            filterEntryColumn.Children.Add(EntryFilter);
            filtersRow.Children.Add(filterEntryColumn);

            FilterLayout.Children.Add(filtersRow);

            ButtonflightsList = new Button
            {
                Style = (Style)Resources["FlightsListMenuButtonLoadStyle"],
                Text = Translate("Flights_Header_Button_Load"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            ButtonflightsList.SetBinding(Button.CommandProperty, "SearchFlightsCommand");
            FilterLayout.Children.Add(ButtonflightsList);
            grid.Children.Add(FilterLayout);

            var flightsList = new MvxListView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                SelectionMode = ListViewSelectionMode.None,
                HasUnevenRows = true,
                SeparatorColor = Color.FromHex("#BABABA"),
                IsPullToRefreshEnabled = true,
                RefreshControlColor = Color.FromHex("#FFCC00"),
                Footer = ""
            };
            Grid.SetRow(flightsList, 1);
            flightsList.SetBinding(ListView.IsRefreshingProperty, "IsRefreshing", BindingMode.TwoWay);
            flightsList.SetBinding(ListView.RefreshCommandProperty, "RefreshFlightsCommand");
            flightsList.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "FlightList");
            flightsList.SetValue(iOSSpecific.ListView.SeparatorStyleProperty, iOSSpecific.SeparatorStyle.FullWidth);
            var itemTappedBehavior = new EventToCommandBehavior();
            itemTappedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "ItemTappedCommand");
            itemTappedBehavior.SetValue(EventToCommandBehavior.EventNameProperty, "ItemTapped");
            itemTappedBehavior.SetValue(EventToCommandBehavior.EventArgsConverterProperty, new ItemTappedEventArgsConverter());
            flightsList.Behaviors.Add(itemTappedBehavior);
            var flightTemplate = new FlightItemTemplate { root = this };
            flightsList.ItemTemplate = new DataTemplate(flightTemplate.LoadDataTemplate);
            grid.Children.Add(flightsList);

            var loadingOverlay = new LoadingOverlay();
            Grid.SetRow(loadingOverlay, 0);
            Grid.SetRowSpan(loadingOverlay, 2);
            loadingOverlay.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");
            loadingOverlay.SetBinding(LoadingOverlay.TextProperty, "IsBusyText");
            loadingOverlay.SetBinding(LoadingOverlay.IsLoadingProperty, "IsBusy");
            grid.Children.Add(loadingOverlay);

            This = this;
            var nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            RegisterName(nameScope, "This", This);
            RegisterName(nameScope, "FilterLayout", FilterLayout);
            RegisterName(nameScope, "myCustomDate", myCustomDate);
            RegisterName(nameScope, "myPicker", myPicker);
            RegisterName(nameScope, "EntryFilter", EntryFilter);
            RegisterName(nameScope, "ButtonflightsList", ButtonflightsList);

            SetValue(DropDownPage.PageContentProperty, grid);
        }

        private static void RegisterName(INameScope nameScope, string name, Element element)
        {
            nameScope.RegisterName(name, element);
            // An existing StyleId is kept; only unset ones take the registered name.
            if (element.StyleId == null)
            {
                element.StyleId = name;
            }
        }

        private static string Translate(string key)
        {
            // Calls the markup extension outside XAML with a null service provider; a non-string
            // result becomes null.
            return ((IMarkupExtension)new NotifyTranslateExtension { Text = key }).ProvideValue(null) as string;
        }
    }
}
