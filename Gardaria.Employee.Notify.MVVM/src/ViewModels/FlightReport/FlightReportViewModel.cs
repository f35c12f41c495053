/*
 * Drives the form for filing a flight report. InitializeAsync loads the locally stored airports,
 * fills the suggestion list and builds the FlightReport model from the same airport list.
 * AirportChanged rebuilds the route text shown to the user. ShowDialogSendReport validates the
 * model, asks for confirmation and then calls SendReportAsync, which converts the model to an
 * entity, inserts it and closes the page. CmdBack asks the user to confirm before leaving a report
 * with unsaved changes.
 */
namespace Gardaria.Employee.Notify.MVVM.ViewModels.FlightReport
{
    using MvvmCross.Commands;
    using System;
    using System.Threading.Tasks;
    using global::Gardaria.Employee.MVVM.ViewModels.Base.New;
    using BL.IManagement;
    using Models.FlightReportModels;
    using Entities.Exceptions.FlightReport.Base;
    using WelsaLin.CrossCutting.ComponentModel;
    using System.Collections.ObjectModel;
    using WelsaLin.Domain.Common.ValueObject;
    using WelsaLin.UseCases.Common.Airports;
    using Resources;
    using System.Linq;
    using Extensions;
    using Xamarin.Forms;
    using EmployeeResources = global::Gardaria.Employee.Resources.AppResources;

    public class FlightReportViewModel : BaseViewModel
    {
        private readonly IManagementFlightReport _managementFlightReport;
        private readonly GetAirportsFromLocalApplicationService _airportsFromLocalService;

        /// <summary>
        /// Route text in the form "departure - arrival". It is reused in the send confirmation
        /// message.
        /// </summary>
        private string _formatedFlight;
        private FlightReport _flightReport;
        private ObservableCollection<Airport> _airportsSuggestions;

        #region [Public properties]
        public ObservableCollection<Airport> AirportsSuggestions
        {
            get { return this._airportsSuggestions; }
            set
            {
                this.SetProperty(ref this._airportsSuggestions, value);
            }
        }

        public FlightReport FlightReport
        {
            get { return _flightReport; }
            set
            {
                this.SetProperty(ref this._flightReport, value);
            }
        }

        public string FormatedFlight
        {
            get { return this._formatedFlight; }
            set
            {
                this.SetProperty(ref this._formatedFlight, value);
            }
        }
        #endregion

        #region [MvxCommands]
        /// <summary>
        /// Each read of a command property creates a new command instance.
        /// </summary>
        public IMvxAsyncCommand ShowDialogSendReportCommand => new MvxAsyncCommand(ShowDialogSendReport);
        public IMvxCommand OnChangeAirportsCommand => new MvxCommand(this.AirportChanged);

        public IMvxAsyncCommand CmdBack => new MvxAsyncCommand(CloseReport);
        #endregion

        public FlightReportViewModel(
            IManagementFlightReport managementFlightReport, GetAirportsFromLocalApplicationService airportsFromLocalService)
        {
            this._airportsFromLocalService = airportsFromLocalService;
            this._managementFlightReport = managementFlightReport;
        }

        #region [Overrides methods]
        public async override Task InitializeAsync()
        {
            await base.InitializeAsync();

            var operationResult = await _airportsFromLocalService.ExecuteAsync();

            // A failed load falls back to an empty list, so both the suggestions and the report
            // get a usable list instead of null.
            var list = operationResult.IsSuccess ? operationResult.Data.ToList() : Enumerable.Empty<Airport>().ToList();

            AirportsSuggestions = list.ToObservableCollection();

            this.FlightReport = new FlightReport(list);
        }
        #endregion

        #region [Public methods]
        /// <summary>
        /// IsBusy is reset on every path. On success, a snack reports the local save and the page
        /// closes. On a FlightReportException, the page closes first and then an alert is shown,
        /// with its title built by inserting the flight number into the exception's title format.
        /// Any other exception leaves the page open with an error snack, so the user can retry.
        /// </summary>
        public async Task SendReportAsync()
        {
            try
            {
                this.IsBusy = true;

                // The model is converted to an entity before the insert. A conversion error
                // therefore goes through the same catch blocks as an insert error.
                Entities.DataModel.FlightReport.FlightReport newFlightReport = this.FlightReport.ToEntity();

                await _managementFlightReport.InsertAsync(newFlightReport);

                this.IsBusy = false;

                this.SnackBarService.ShowSnack(AppResources.FlightReport_Save_Local);

                await this.NavigationService.Close(this);
            }
            catch (FlightReportException ex)
            {
                this.IsBusy = false;

                await this.NavigationService.Close(this);

                await this.MessageService.ShowTitleImageAlert(string.Format(ex.CustomTitle, this.FlightReport.FlightNumber.Value), ex.CustomMessage, AppResources.DisplayAlert_Default_Button_OK, null, Xamarin.Forms.TextAlignment.Center);
            }
            catch (Exception)
            {
                this.IsBusy = false;

                // The same orange-red snack colour is used for validation errors in
                // ShowDialogSendReport.
                this.SnackBarService.ShowSnack(AppResources.SnackBar_Generic_Error, snackColor: Color.FromRgb(210, 70, 12));
            }
        }
        #endregion

        #region [Variables Actions/Methods]
        private void AirportChanged()
        {
            // The text is cleared only when both airports are empty. If only one is set, the dash
            // is still shown, so departure "AAA" with no arrival gives "AAA - ".
            if (string.IsNullOrEmpty(this.FlightReport.ArrivalAirport.Value) && string.IsNullOrEmpty(this.FlightReport.DepartureAirport.Value))
            {
                FormatedFlight = string.Empty;
                return;
            }

            FormatedFlight = $"{this.FlightReport.DepartureAirport.Value} - {this.FlightReport.ArrivalAirport.Value}";
        }

        /// <summary>
        /// The confirmation's back button has no action, so the page stays open. Only the confirm
        /// button closes the page and discards the changes.
        /// </summary>
        private async Task CloseReport()
        {
            if (this.FlightReport.HasChanges)
                await this.MessageService.ShowConfirmation(AppResources.Report_Exit_Without_Save_Title, null, EmployeeResources.Dialog_BackButton, null, EmployeeResources.Dialog_ConfirmButton, async () => { await this.NavigationService.Close(this); }, false);
            else
                await this.NavigationService.Close(this);
        }

        private async Task ShowDialogSendReport()
        {
            // An invalid report shows a snack and never reaches the confirmation or
            // SendReportAsync.
            if (!this.FlightReport.IsValid())
            {
                this.SnackBarService.ShowSnack(AppResources.Reports_Validation_Error_Message_Generic, snackColor: Color.FromRgb(210, 70, 12));

                return;
            }

            // The message uses the route text from the last AirportChanged call and the flight
            // date as a day/month/four-digit-year string. Only the confirm action sends the
            // report; the back action does nothing.
            await this.MessageService.ShowConfirmation(
                    string.Format(AppResources.FlightReport_Confirm_Send_Title, this.FlightReport.FlightNumber.Value),
                    string.Format(AppResources.FlightReport_Confirm_Send_Message, FormatedFlight, this.FlightReport.FlightDate.Value.Value.ToString("dd/MM/yyyy")),
                    EmployeeResources.Dialog_BackButton,
                    () => { },
                    EmployeeResources.Dialog_ConfirmButton,
                    async () => { await SendReportAsync(); }, false);
        }
        #endregion
    }
}
