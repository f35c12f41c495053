/*
 * Sizes the page's passenger list and fades its calendar reminder in or out by listening to the
 * view model's property changes while the page is shown. OnAppearing subscribes and sizes the list
 * once if passengers already exist; OnDisappearing unsubscribes through the same stored view
 * model.
 */
using MvvmCross.Base;
using MvvmCross.ViewModels;
using System.ComponentModel;
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Gardaria.Employee.Staff.Forms.Pages.Travels.RequestStandby.Views;
using Gardaria.Employee.Staff.MVVM.ViewModels.Travels.Booking;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Pages.Travels.Booking
{
	[XamlCompilation(XamlCompilationOptions.Compile)]

	public partial class BookingMoveConfirmationPage : BaseStaffPage
	{
		/// <summary>
		/// Set in OnAppearing from the binding context's data context, and used by OnDisappearing
		/// to unsubscribe.
		/// </summary>
		private BookingMoveConfirmationViewModel vm = null;

		public BookingMoveConfirmationPage()
		{
			InitializeComponent();
		}

        protected override void OnAppearing()
        {

            base.OnAppearing();
            // Pasenger list height calculation
            if (BindingContext.DataContext is BookingMoveConfirmationViewModel viewModel)
            {
                vm = viewModel;
                // Subscribing on every appearance pairs with the unsubscribe in OnDisappearing, so
                // handlers do not pile up across visits.
                vm.PropertyChanged += ViewModel_PropertyChanged;

                if(vm.Passengers != null && vm.Passengers.Any())
                {
                    RecalculateHeightOfPassengerList();
                }
            }
        }
        protected override void OnDisappearing()
        {
            vm.PropertyChanged -= ViewModel_PropertyChanged;
            base.OnDisappearing();
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "AddedToCalendar")
            {
                if (vm.AddedToCalendar)
                {
                    // Fades to full opacity over 1000 ms; the else branch fades it out.
                    this.travelsConfirmationsView.ReminderContainer.FadeTo(1, 1000, Easing.CubicInOut);
                }
                else
                {
                    this.travelsConfirmationsView.ReminderContainer.FadeTo(0, 1000, Easing.CubicInOut);
                }
            }else if(e.PropertyName == "Passengers")
            {
                RecalculateHeightOfPassengerList();
            }
        }

        private void RecalculateHeightOfPassengerList()
        {
            // Row height times passenger count, plus 10: rows of 40 with 3 passengers give 130.
            travelsConfirmationsView.PassengersListViewControl.HeightRequest = this.travelsConfirmationsView.PassengersListViewControl.RowHeight * vm.Passengers.Count() + 10;
        }
    }
}
