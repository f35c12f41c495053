/*
 * Code-behind for a Xamarin.Forms page that shows booking details. On appearing, it takes its view
 * model from DataContext, subscribes to property changes and sizes the passengers list to fit.
 * Afterwards, changes to AddedToCalendar fade the reminder container in or out, and changes to
 * Passengers resize the list again. The subscription is removed when the page disappears.
 */
using System;
using System.Linq;
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Gardaria.Employee.Staff.MVVM.ViewModels.Travels.Booking;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Pages.Travels.Booking
{
    public partial class BookingDetailPage : BaseStaffPage
    {
        /// <summary>
        /// Holds the view model captured in OnAppearing, so OnDisappearing can detach the same
        /// handler.
        /// </summary>
        private BookingDetailViewModel vm;

        public BookingDetailPage()
        {
            InitializeNavigationPageProperties();
            InitializeComponent();
            AddPassengersListViewBehaviour();
        }

        public string CancelRedImage => "cancel-red.svg";
        public string StandbyPlaneImage => "standby-plane.svg";
        public string CalendarImage => "calendar-carrousel.svg";
        public string DeleteEventImage => "trash-booking-red.svg";
        public string ForwardImage => "forward-booking.svg";

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (DataContext is BookingDetailViewModel vm && vm is BookingDetailViewModel bookingDetailViewModel)
            {
                this.vm = vm;
                // Paired with the removal in OnDisappearing, so repeated appearances do not stack
                // handlers.
                this.vm.PropertyChanged += ViewModel_PropertyChanged;

                // With no passengers, the list height is left unchanged.
                if (this.vm.Passengers != null && this.vm.Passengers.Any())
                {
                    RecalculateHeightOfPassengerList();
                }
            }
        }

        protected override void OnDisappearing()
        {
            this.vm.PropertyChanged -= ViewModel_PropertyChanged;
            base.OnDisappearing();
        }

        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(vm.AddedToCalendar))
            {
                if (this.vm.AddedToCalendar)
                {
                    // Animates opacity to 1 (shown) or 0 (hidden) over 1000 ms.
                    addToCalendarView.ReminderContainer.FadeTo(1, 1000, Easing.CubicInOut);
                }
                else
                {
                    addToCalendarView.ReminderContainer.FadeTo(0, 1000, Easing.CubicInOut);
                }
            }
            else if (e.PropertyName == nameof(vm.Passengers))
            {
                RecalculateHeightOfPassengerList();
            }
        }

        private void RecalculateHeightOfPassengerList()
        {
            var extraSpace = 10;
            // Requests a height that shows every row plus padding; for example, RowHeight 60 with
            // 3 passengers gives 60*3+10 = 190.
            PassengersListView.HeightRequest = ((PassengersListView.RowHeight) * (vm.Passengers.Count)) + extraSpace;
        }
    }
}
