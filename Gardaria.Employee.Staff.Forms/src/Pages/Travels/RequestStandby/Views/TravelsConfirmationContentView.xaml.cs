

/*
 * Builds the rows of the confirmation view's passenger list in code, each a horizontal pair of
 * labels bound to a passenger's Name and Surname. Label styles and colours come from the view's
 * own resources first, then the application's. The list and the calendar reminder are exposed so
 * the holding page can size and animate them.
 */
using MvvmCross;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Pages.Travels.RequestStandby.Views
{
    public partial class TravelsConfirmationContentView
    {
        public TravelsConfirmationContentView()
        {
            InitializeComponent();
            // This must follow InitializeComponent, which creates PassengersListView.
            PassengersListView.ItemTemplate = CreatePassengerItemTemplate();
        }

        /// <summary>
        /// The passengers' list, so the page holding this view can size it to its rows.
        /// </summary>
        public ListView PassengersListViewControl => PassengersListView;

        /// <summary>
        /// The calendar reminder, which the page fades in once the trip is added to the calendar.
        /// </summary>
        public View ReminderContainer => addToCalendarView.ReminderContainer;

        private DataTemplate CreatePassengerItemTemplate()
        {
            // The factory runs once per row, so every cell gets its own labels.
            return new DataTemplate(() =>
            {
                var layout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Margin = new Thickness(20, 0, 0, 0)
                };
                layout.Children.Add(CreatePassengerLabel("Name"));
                layout.Children.Add(CreatePassengerLabel("Surname"));

                // A disabled cell makes the rows display-only.
                return new ViewCell
                {
                    IsEnabled = false,
                    View = layout
                };
            });
        }

        private Gardaria.Employee.Forms.Controls.Common.ExLabel CreatePassengerLabel(string path)
        {
            var label = new Gardaria.Employee.Forms.Controls.Common.ExLabel();
            // The path resolves against each row's BindingContext, the passenger item.
            label.SetBinding(Label.TextProperty, path);
            label.Style = (Style)FindResource("LabelFourteen");
            label.VerticalTextAlignment = TextAlignment.Center;
            label.TextColor = (Color)FindResource("GreyBlack");
            return label;
        }

        /// <summary>
        /// Local resources win over application ones with the same key; if neither has the key, the
        /// application dictionary's indexer throws.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }
            return Application.Current.Resources[key];
        }
    }
}
