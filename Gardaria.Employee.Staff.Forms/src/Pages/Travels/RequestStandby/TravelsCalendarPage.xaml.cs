/*
 * Runs a calendar page whose list view shows months and lets the user pick one date, or two for a
 * round trip. It reads a TravelsCalendarViewModel from the binding context's DataContext and
 * listens for that view model's property changes. It copies the month list into the list view and
 * the blank-day lists into a CalendarSelectHelper. Subscriptions are added on appearing and
 * removed on disappearing.
 */
using System.ComponentModel;
using MvvmCross.ViewModels;
using Gardaria.Employee.Staff.Forms.Controls.Calendar.Helpers;
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Gardaria.Employee.Staff.MVVM.ViewModels.Travels.RequestStandby;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Gardaria.Employee.Staff.Forms.Pages.Travels.RequestStandby
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TravelsCalendarPage : BaseStaffPage
    {
        public CalendarSelectHelper CalendarSelectHelper { get; set; }

        public TravelsCalendarPage()
        {
            InitializeNavigationPageProperties();
            InitializeComponent();
            CalendarSelectHelper = new CalendarSelectHelper();
            // Each row of the list is a month, built by CreateCalendarTemplate.
            CalendarListView.ItemTemplate = CreateCalendarTemplate();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            CalendarListView.ItemSelected += CalendarListView_ItemSelected;

            TravelsCalendarViewModel viewModel = this.BindingContext.DataContext as TravelsCalendarViewModel;
            // Removing the handler before adding it keeps a single subscription alongside the one
            // OnBindingContextChanged already added.
            viewModel.PropertyChanged -= ViewModel_PropertyChanged;
            viewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // The DataContext must be a TravelsCalendarViewModel, because any other type makes
            // this cast yield null and the next line fail.
            TravelsCalendarViewModel viewModel = this.BindingContext.DataContext as TravelsCalendarViewModel;
            viewModel.PropertyChanged += ViewModel_PropertyChanged;
            CalendarSelectHelper.IsRoundTrip = viewModel.IsRoundTrip;
            // A round trip needs an outbound and a return date, so the limit is 2, while a one-way
            // trip allows 1.
            CalendarSelectHelper.MaxSelectNumber = viewModel.IsRoundTrip ? 2 : 1;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
           (this.BindingContext.DataContext as TravelsCalendarViewModel).PropertyChanged -= ViewModel_PropertyChanged;
            // Unsubscribing here stops updates while the page is hidden, and OnAppearing
            // subscribes again.
            CalendarListView.ItemSelected -= CalendarListView_ItemSelected;
        }

        void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            TravelsCalendarViewModel viewModel = this.BindingContext.DataContext as TravelsCalendarViewModel;

            // Property names are matched as string literals, so a renamed view model property
            // would no longer reach these branches.
            if (e.PropertyName == "CalendarsList")
            {
                // A null or empty list is ignored, which leaves the months already shown in place.
                if (viewModel.CalendarsList != null && viewModel.CalendarsList.Count > 0)
                {
                    CalendarListView.ItemsSource = viewModel.CalendarsList;
                }
            }

            if (e.PropertyName == "BlanckDaysList")
            {
                if (viewModel.BlanckDaysList != null && viewModel.BlanckDaysList.Count > 0)
               {
                    CalendarSelectHelper.BlankDays = viewModel.BlanckDaysList;
                }
            }

            if (e.PropertyName == "BlanckDaysRoundTripList")
            {
                if (viewModel.BlanckDaysRoundTripList != null && viewModel.BlanckDaysRoundTripList.Count > 0)
                {
                    CalendarSelectHelper.BlanckDaysRoundTripList = viewModel.BlanckDaysRoundTripList;
                }
            }
        }

        /// <summary>
        /// Clearing the selection keeps no month row highlighted, so tapping the same row again
        /// raises the event again.
        /// </summary>
        void CalendarListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            ((ListView)sender).SelectedItem = null;
        }
    }
}
