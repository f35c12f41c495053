/*
 * Builds a flight trip detail page whose list shows each leg as a card built in code. The
 * constructor loads the XAML, sets navigation bar attributes, then installs a template from
 * CreateFlightTemplate. That template lays out a six-row, two-column grid of caption/value pairs
 * made by CreateDetailItem. Captions are translated through Translate, values are bound to each
 * list item's properties, and GetStyle resolves named styles from the page first, then from the
 * application.
 */
using Gardaria.Employee.Forms.Pages.Base;
using Gardaria.Employee.Forms.Controls;
using Gardaria.Employee.Forms.Controls.Common;
using Gardaria.Employee.Notify.Forms.Controls.Flights;
using Gardaria.Employee.Notify.Forms.Extensions;
using Gardaria.Employee.Notify.Forms.Pages.Base;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Flights
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FlightListTripDetailPage : BaseNotifyPage
    {
        private const string LabelKeyStyle = "FlightTripDetail_Label_Key_Style";
        private const string LabelValueStyle = "FlightTripDetail_Label_Value_Style";
        /// <summary>
        /// The escaped colon keeps the separator literal, so a DateTime value of 7:05 is bound as
        /// "07:05".
        /// </summary>
        private const string HourFormat = "{0:HH\\:mm}";

        public FlightListTripDetailPage()
        {
            // Must run first: it creates FlightDetailList and fills the page Resources that
            // GetStyle reads.
            InitializeComponent();

            MvxBaseNavigationPage.SetHasShadow(this, false);
            MvxBaseNavigationPage.SetNavigationBarColor(this, Color.FromHex("#f3f3f3"));
            // Android gets a different status bar colour from the other platforms, while the
            // navigation bar uses the same value everywhere.
            MvxBaseNavigationPage.SetStatusBarColor(this, Color.FromHex(Device.RuntimePlatform == Device.Android ? "#999999" : "#f3f3f3"));
            MvxBaseNavigationPage.SetHasBorderLine(this, false);
            // Each leg of the trip is a row of the list.
            FlightDetailList.ItemTemplate = CreateFlightTemplate();
        }

        #region Flight template

        private DataTemplate CreateFlightTemplate()
        {
            // The factory runs once for each cell the list creates, so every row gets its own grid
            // and labels, and the bindings resolve against that row's item.
            return new DataTemplate(() =>
            {
                Grid container = new Grid
                {
                    Style = GetStyle("FlightTripDetailListViewFlightContainerStyle")
                };
                // Six equal rows by two equal columns give twelve cells, and the eleven items
                // below fill all of them except row 5, column 1.
                for (int row = 0; row < 6; row++)
                {
                    container.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                }
                container.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                container.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                container.Children.Add(CreateDetailItem(0, 0, "FlightTripDetail_DEPARTURE", LabelValueStyle, new Binding("Departure"), LabelKeyStyle));
                container.Children.Add(CreateDetailItem(0, 1, "FlightTripDetail_ARRIVAL", LabelKeyStyle, new Binding("Arrival"), LabelValueStyle));
                container.Children.Add(CreateDetailItem(1, 0, "FlightTripDetail_DEP_STD", LabelKeyStyle, new Binding("DepartureScheduledTime", stringFormat: HourFormat), LabelValueStyle));
                container.Children.Add(CreateDetailItem(1, 1, "FlightTripDetail_ARR_STD", LabelKeyStyle, new Binding("ArrivalScheduledTime", stringFormat: HourFormat), LabelValueStyle));
                container.Children.Add(CreateDetailItem(2, 0, "FlightTripDetail_DEP_DATE", LabelKeyStyle, new Binding("FlightDate"), LabelValueStyle));
                container.Children.Add(CreateDetailItem(2, 1, "FlightTripDetail_TRP_DAY", LabelKeyStyle, new Binding("TripDay"), LabelValueStyle));
                container.Children.Add(CreateDetailItem(3, 0, "FlightTripDetail_DHC", LabelKeyStyle, new Binding("DHC"), LabelValueStyle));
                container.Children.Add(CreateDetailItem(3, 1, "FlightTripDetail_DEP_TIME", LabelKeyStyle, new Binding("DepartureTime"), LabelValueStyle));
                container.Children.Add(CreateDetailItem(4, 0, "FlightTripDetail_ARR_TIME", LabelKeyStyle, new Binding("ArrivalTime"), LabelValueStyle));
                container.Children.Add(CreateDetailItem(4, 1, "FlightTripDetail_TAIL", LabelKeyStyle, new Binding("RegistrationId"), LabelValueStyle));
                container.Children.Add(CreateDetailItem(5, 0, "FlightTripDetail_BLOCKHOURS", LabelKeyStyle, new Binding("BlockHours"), LabelValueStyle));

                return new ViewCell { View = container };
            });
        }

        /// <summary>
        /// Row and column are attached to the returned stack, not to the labels, so the caller only
        /// adds it to the grid. The caption is fixed text, while the value follows the binding.
        /// </summary>
        private StackLayout CreateDetailItem(int row, int column, string captionKey, string captionStyleKey, Binding valueBinding, string valueStyleKey)
        {
            ExLabel caption = new ExLabel
            {
                Text = Translate(captionKey),
                Style = GetStyle(captionStyleKey)
            };

            ExLabel value = new ExLabel();
            value.SetBinding(Label.TextProperty, valueBinding);
            value.Style = GetStyle(valueStyleKey);

            StackLayout item = new StackLayout { Orientation = StackOrientation.Horizontal };
            item.Children.Add(caption);
            item.Children.Add(value);
            Grid.SetRow(item, row);
            Grid.SetColumn(item, column);
            return item;
        }

        private static string Translate(string key)
        {
            // No service provider is passed, so the key is resolved from Text alone, and the cast
            // throws if the extension returns a non-string.
            return (string)((IMarkupExtension)new NotifyTranslateExtension { Text = key }).ProvideValue(null);
        }

        private Style GetStyle(string key)
        {
            // Page resources win over application resources with the same key. A found value that
            // is not a Style yields null without checking the application.
            if (Resources != null && Resources.TryGetValue(key, out object value))
            {
                return value as Style;
            }
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value as Style;
            }
            // A null style leaves the label with its default look rather than failing.
            return null;
        }

        #endregion
    }
}
