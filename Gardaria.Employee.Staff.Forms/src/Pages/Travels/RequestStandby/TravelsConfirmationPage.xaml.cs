/*
 * Connects the page to a TravelsConfirmationViewModel reached through the binding context's data
 * context, listening to its property changes only while the page is visible. A change to
 * AddedToCalendar fades the reminder container in or out, and a change to Passengers resizes the
 * passenger list so that all rows fit.
 */
using MvvmCross.Base;
using System;
using System.ComponentModel;
using System.Linq;
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;
using Gardaria.Employee.Staff.MVVM.ViewModels.Travels.RequestStandby;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Staff.Forms.Pages.Travels.RequestStandby
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TravelsConfirmationPage : BaseStaffPage
	{
		/// <summary>
		/// Set in OnAppearing only when the context matches; kept so the handler can be detached
		/// later.
		/// </summary>
		TravelsConfirmationViewModel vm;

		public TravelsConfirmationPage()
		{
			InitializeComponent();
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			if (BindingContext is IMvxDataConsumer dc &&
				dc.DataContext is TravelsConfirmationViewModel tcvm)
			{
				vm = tcvm;
				vm.PropertyChanged += ViewModel_PropertyChanged;

				// Resizing on appearing is skipped when the list is null or empty.
				if (vm.Passengers != null && vm.Passengers.Any())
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

		void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(vm.AddedToCalendar))
			{
				if (vm.AddedToCalendar)
				{
					// The fade runs over 1000 milliseconds.
					travelsConfirmationsView.ReminderContainer.FadeTo(1, 1000, Easing.CubicInOut);
				}
				else
				{
					travelsConfirmationsView.ReminderContainer.FadeTo(0, 1000, Easing.CubicInOut);
				}
			}
			else if (e.PropertyName == nameof(vm.Passengers))
			{
				RecalculateHeightOfPassengerList();
			}
		}

		private void RecalculateHeightOfPassengerList()
		{
			// Height is row height times passenger count plus 10; for example, row height 40 with
			// 3 passengers gives 130.
			travelsConfirmationsView.PassengersListViewControl.HeightRequest = travelsConfirmationsView.PassengersListViewControl.RowHeight * vm.Passengers.Count() + 10;
		}
	}
}
