/*
 * Code-behind for a page that lists flight reports, filtered by flight number, date range,
 * departure, arrival and status. Each time the page appears, it loads the departure, arrival and
 * status pick lists in parallel. It then queries flights with the current filter and fills the
 * list and the complete and incomplete counters. Changes to either date or airport control run the
 * flight query again, while flight number and status are read only when a query runs. Selecting a
 * flight opens its details.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Gardaria.Employee.Entities.Notify.Reports;
using Gardaria.Employee.Localization;
using Gardaria.Employee.Notify.Forms.Constants;
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Gardaria.Employee.Notify.Forms.Pages.Reports.FlightReport.Components;
using Gardaria.Employee.Notify.Forms.Utilities;
using Gardaria.Employee.Notify.MVVM.ViewModels.Reports;
using Gardaria.Employee.Notify.Services.Extensions;
using Gardaria.Employee.Services.BI.Constants;
using Gardaria.Employee.Services.BI.Entities;
using Gardaria.Employee.Services.BI.Utilities;
using Gardaria.Employee.Utilities;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports.FlightReport {
	[XamlFilePath("Pages\\Reports\\FlightReport\\FlightReportListPage.xaml")]
	public partial class FlightReportListPage : BaseNotifyPage<FlightReportListViewModel> {
        /// <summary>
        /// Stops the filter handlers from being attached again on each appearance. Without it,
        /// every reappearance would add another set, and one change would start several duplicate
        /// queries.
        /// </summary>
        private bool _areFilterEventsAttached;

		public FlightReportListPage() : base() {
			InitializeComponent();
		}

		protected override async void OnAppearing() {
			base.OnAppearing();

            if(!this._areFilterEventsAttached) {
                // The handlers are anonymous lambdas and cannot be detached later, so the flag
                // above is the only guard against stacking them.
                this.FromDateCtrl.SelectedDateChanged += async (sender, e) => await this._setFlightsAsync();
                this.TillDateCtrl.SelectedDateChanged += async (sender, e) => await this._setFlightsAsync();
                this.DepartureCtrl.SelectedValueChanged += async (sender, e) => await this._setFlightsAsync();
                this.ArrivalCtrl.SelectedValueChanged += async (sender, e) => await this._setFlightsAsync();
                this._areFilterEventsAttached = true;
            }

            await this._setData();
		}

        private async Task _setData() {
            try {
                this.ViewModel.IsBusy = true;
                // The three pick lists load at the same time, and each catches its own errors, so
                // one failure leaves the others and the flight query running. Flights are queried
                // only after all three finish, so the filter reads dropdowns that already hold
                // their items.
                await Task.WhenAll(this._setDepartures(), this._setArrivals(), this._setFlightStatus());
                await this._setFlightsAsync();
                this.ViewModel.IsBusy = false;
            } catch(Exception exc) {
                // Clears the busy state if anything escapes, so the page is not left marked busy.
                this.ViewModel.IsBusy = false;
            }
        }

        private async Task _setDepartures() {
            try {
                // The control keeps its items from an earlier appearance, so loading is skipped
                // once the view model reports the list is loaded.
                if(this.ViewModel.AreDeparturesLoaded) {
                    return;
                }

                // The loading ring is cleared on both the success and the error path.
                ViewsHelper.SetLoadingRing(this.DepartureCtrl, true);
                var iataCodes = await this.ViewModel.GetDeparturesAsync();

                ViewsHelper.SetLoadingRing(this.DepartureCtrl, false);
                // Uses IataCode as each item's value and Name as its display text. The control is
                // enabled only after its items are set.
                this.DepartureCtrl.SetItems(iataCodes, "IataCode", "Name", null, true);
                this.DepartureCtrl.IsEnabled = true;
            } catch(Exception exc) {
                ViewsHelper.SetLoadingRing(this.DepartureCtrl, false);
                this.Utils.ShowGenericError();
            }
        }

        private async Task _setArrivals() {
            try {
                if(this.ViewModel.AreArrivalsLoaded) {
                    return;
                }

                ViewsHelper.SetLoadingRing(this.ArrivalCtrl, true);
                var iataCodes = await this.ViewModel.GetArrivalsAsync();
                ViewsHelper.SetLoadingRing(this.ArrivalCtrl, false);
                this.ArrivalCtrl.SetItems(iataCodes, "IataCode","Name", null, true);
                this.ArrivalCtrl.IsEnabled = true;
            } catch(Exception exc) {
                ViewsHelper.SetLoadingRing(this.ArrivalCtrl, false);
                this.Utils.ShowGenericError();
            }
        }

        private async Task _setFlightStatus() {
            try {
                if(this.ViewModel.IsStatusLoaded) {
                    return;
                }

                ViewsHelper.SetLoadingRing(this.FlightStatusCtrl, true);
                var statuses = await this.ViewModel.GetFlightStatusAsync();

                ViewsHelper.SetLoadingRing(this.FlightStatusCtrl, false);
                // Unlike the airport lists, this call also passes the localized "FlightStatus"
                // text.
                this.FlightStatusCtrl.SetItems(statuses, "Code", "Name", null, true, this.Localizer.GetText("FlightStatus"));
                this.FlightStatusCtrl.IsEnabled = true;
            } catch(Exception exc) {
                ViewsHelper.SetLoadingRing(this.FlightStatusCtrl, false);
                this.Utils.ShowGenericError();
            }
        }

        private async Task _setFlightsAsync() {
            try {
                // Rebuilds the whole filter from the controls' current values on every call.
                this.ViewModel.FlightReportFilter.FlightNumber = this.FlightNumberInputLayout.Text ?? string.Empty;
                this.ViewModel.FlightReportFilter.FromDate = this.FromDateCtrl.SelectedDate;
                this.ViewModel.FlightReportFilter.TillDate = this.TillDateCtrl.SelectedDate;

                // A null or whitespace selection becomes an empty string, so an unselected
                // departure sends "" rather than null. The arrival filter works the same way.
                this.ViewModel.FlightReportFilter.DepartureIataCode = this.DepartureCtrl.SelectedValue != null && !string.IsNullOrWhiteSpace(this.DepartureCtrl.SelectedValue.ToString())
                    ? this.DepartureCtrl.SelectedValue.ToString() : string.Empty;
                this.ViewModel.FlightReportFilter.ArrivalIataCode = this.ArrivalCtrl.SelectedValue != null && !string.IsNullOrWhiteSpace(this.ArrivalCtrl.SelectedValue.ToString())
                    ? this.ArrivalCtrl.SelectedValue.ToString() : string.Empty;
                this.ViewModel.FlightReportFilter.FlightNumber = this.FlightNumberInputLayout.Text ?? string.Empty;
                // Status is passed through as selected and may be null.
                this.ViewModel.FlightReportFilter.StatusCode = this.FlightStatusCtrl.SelectedValue ?? null;
                // Clears the old results and shows the loading stack before the query, so stale
                // flights are not shown during it.
                this.FlightsList.ItemsSource = null;
                ViewsHelper.SetLoadingStack(this.FlightsListStack);

                var flights = await this.ViewModel.GetFlightsAsync();

                ViewsHelper.SetLoadingStack(this.FlightsListStack, false);
                // Reuses the result if it is already an ObservableCollection; otherwise it copies
                // the flights into a new one.
                this.FlightsList.ItemsSource = flights.Flights is ObservableCollection<IFlight> ? (ObservableCollection<IFlight>)flights.Flights: new ObservableCollection<IFlight>(flights.Flights);

                // Each counter is styled with the primary and secondary colors of its catalog
                // entry.
                var catalogColor = CatalogColorHelper.GetValue(FlightColorCatalog.Completo);
                this.CompleteCountLabel.SetCountText(flights.CompleteFlightCount, this.Localizer.GetText("Completos"), catalogColor.PrimaryColor, catalogColor.SecondaryColor);
                catalogColor = CatalogColorHelper.GetValue(FlightColorCatalog.Incompleto);
                this.IncompleteCountLabel.SetCountText(flights.IncompleteFlightCount, this.Localizer.GetText("Incompletos"), catalogColor.PrimaryColor, catalogColor.SecondaryColor);
                // Removing before adding keeps exactly one subscription across repeated queries.
                // Removing a handler that is not attached does nothing in C#.
                this.FlightsList.ItemSelected -= this.OnFlightSelected;
                this.FlightsList.ItemSelected += this.OnFlightSelected;

                GeneralConstants.GeneralSetting.TryGetValue(GeneralSettingsCode.GeneralTimeUsageFormat.ToString(), out var timeUsageFormat);
                // Falls back to Internal when the setting is missing or is not a TimeUsageFormat.
                this.ViewModel.TimeUsageFormat = timeUsageFormat as TimeUsageFormat ?? TimeUsageFormat.Internal;
            } catch(Exception exc) {
                // On failure the list stays empty, because its source was set to null before the
                // query.
                ViewsHelper.SetLoadingStack(this.FlightsListStack, false);
                this.Utils.ShowGenericError();
            }
        }

        private void OnFlightSelected(object sender, SelectedItemChangedEventArgs e) {
            // Ignores null selections, such as the one raised when GoToDetails clears the
            // selection.
            if(e.SelectedItem is IFlight flight) {
                this.GoToDetails(flight);
            }
        }

        private async void GoToDetails(IFlight flight) {
            await this.ViewModel.GoToFlightReportDetailsAsync(flight);
            // Clears the selection after navigation, so tapping the same flight again raises
            // ItemSelected.
            this.FlightsList.SelectedItem = null;
        }
    }
}
