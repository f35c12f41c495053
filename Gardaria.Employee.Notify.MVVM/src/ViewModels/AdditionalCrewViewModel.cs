/*
 * Drives the screen where a crew member files an additional crew request. Initialization and
 * pull-to-refresh share one loader. It fetches airports, trying local storage before the API, and
 * fetches the request configuration. It then creates a fresh AdditionalCrew and builds the
 * time-window text. Sending validates the form, submits it, closes the screen and hands the
 * returned list to the callback supplied through Prepare. The configuration stored by the loader
 * is read again by the error dialogs, which are picked from the HTTP status of a failed send.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Xamarin.Forms;

using MvvmCross.Commands;
using MvvmCross.ViewModels;

using Gardaria.Employee.Notify.Resources;

using Gardaria.Employee.MVVM.Models.Enums;

using Gardaria.Employee.Entities.Exceptions;

using Gardaria.Employee.Services.Models;
using Gardaria.Employee.MVVM.ViewModels.Base.New;

using WelsaLin.Domain.Common.ValueObject;
using WelsaLin.UseCases.Common.Airports;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.AdditionalCrew.Enums;

using WelsaLin.CrossCutting;

using WelsaLin.UseCases.AdditionalCrew.AdditionalCrewConfiguration;

using Gardaria.Employee.Notify.MVVM.Models;
using Gardaria.Employee.Notify.BL.IManagement;
using Gardaria.Employee.Notify.MVVM.Models.AdditionalCrew;
using Gardaria.Employee.Notify.MVVM.Extensions;
using WelsaLin.Domain.AdditionalCrew.ValueObject;

using AdditionalCrewEntity = Gardaria.Employee.Notify.Entities.DataModel.AdditionalCrew.AdditionalCrew;

namespace Gardaria.Employee.Notify.MVVM.ViewModels
{
    public class AdditionalCrewViewModel : BaseViewModel, IMvxViewModel<Action<List<AdditionalCrewEntity>>>
    {
        /// <summary>
        /// Submits the request and returns the updated crew list that is passed to the refresh
        /// callback.
        /// </summary>
        private readonly IManagementAdditionalCrew _managementAdditionalCrew;

        /// <summary>
        /// The airport API source, used only when the local airport source fails or yields no data.
        /// </summary>
        private readonly GetAirportsFromApiApplicationService _airportsFromApiService;
        private readonly GetAirportsFromLocalApplicationService _airportsFromLocalService;

        /// <summary>
        /// Supplies the rules (Schengen, territory, creation window) that drive validation text and
        /// error dialogs.
        /// </summary>
        private readonly GetAdditionalCrewConfigurationFromLocalOrApiIfNeededApplicationService _getAdditionalCrewConfiguration;

        /// <summary>
        /// Set by each completed load; while true, sending is refused with the generic validation
        /// snackbar.
        /// </summary>
        private bool _hasErrors;

        private AdditionalCrew _additionalCrew;
        private ObservableCollection<Airport> _airportsSuggestions;

        /// <summary>
        /// Assigned in Prepare and invoked only after a successful send and close.
        /// </summary>
        private Action<List<AdditionalCrewEntity>> _refreshListAction;

        private string _additionalCrewConfigurationString;

        private AdditionalCrewConfiguration _additionalCrewConfiguration;
        public ObservableCollection<Airport> AirportsSuggestions
        {
            get => _airportsSuggestions;
            private set => SetProperty(ref _airportsSuggestions, value);
        }
        public bool HasErrors
        {
            get => _hasErrors;
            set => SetProperty(ref _hasErrors, value);
        }
        public AdditionalCrew AdditionalCrew
        {
            get => _additionalCrew;
            set => SetProperty(ref _additionalCrew, value);
        }
        public AdditionalCrewConfiguration AdditionalCrewConfiguration
        {
            get => _additionalCrewConfiguration;
            set => SetProperty(ref _additionalCrewConfiguration, value);
        }
        public string AdditionalCrewConfigurationString
        {
            get => _additionalCrewConfigurationString;
            set => SetProperty(ref _additionalCrewConfigurationString, value);
        }

        public IMvxAsyncCommand RefreshAdditionalCrewRequestCommand => new MvxAsyncCommand(RefreshAdditionalCrewRequestAsync);
        public IMvxCommand SendRequestCommand => new MvxCommand(SendRequestAsync);

        public AdditionalCrewViewModel(IManagementAdditionalCrew managementAdditionalCrew,
            GetAdditionalCrewConfigurationFromLocalOrApiIfNeededApplicationService getAdditionalCrewConfiguration,
            GetAirportsFromApiApplicationService airportsFromApiService,
            GetAirportsFromLocalApplicationService airportsFromLocalService)
        {
            _airportsFromApiService = airportsFromApiService;
            _airportsFromLocalService = airportsFromLocalService;
            _managementAdditionalCrew = managementAdditionalCrew;
            _getAdditionalCrewConfiguration = getAdditionalCrewConfiguration;
        }

        /// <summary>
        /// Shows the busy overlay with the loading text for the whole first load, as opposed to the
        /// refresh path, which uses IsRefreshing.
        /// </summary>
        public override async Task InitializeAsync()
        {
            IsBusy = true;
            BusyText = AppResources.Loading_Wait_Moment;

            await RefreshAdditionalCrewImplAsync();

            IsBusy = false;
        }

        /// <summary>
        /// MvvmCross calls Prepare with the navigation parameter before InitializeAsync, so the
        /// callback is in place before any send can happen.
        /// </summary>
        public void Prepare(Action<List<AdditionalCrewEntity>> parameter)
        {
            _refreshListAction = parameter;
        }

        /// <summary>
        /// Returns the local result when it succeeded and its data is not null or empty; otherwise
        /// it returns the API result as-is, successful or not, and the caller checks it again.
        /// </summary>
        private async Task<OperationResult<IEnumerable<Airport>>> GetAirportsResultAsync()
        {
            OperationResult<IEnumerable<Airport>> airportDataApiResult = await _airportsFromLocalService.ExecuteAsync();

            if (airportDataApiResult.IsSuccess && !airportDataApiResult.Data.IsNullOrEmpty())
                return airportDataApiResult;
            else
                return await _airportsFromApiService.ExecuteAsync();
        }

        /// <summary>
        /// Shared by InitializeAsync and the refresh command; all four data conditions must hold
        /// before the form state is replaced.
        /// </summary>
        private async Task RefreshAdditionalCrewImplAsync()
        {
            // Without a connection this returns quietly after a snackbar, leaving the previous
            // form, suggestions and HasErrors untouched.
            if (!await CheckConnection(hasToShowDialog: false, showSnackBar: true)) return;

            try
            {
                OperationResult<IEnumerable<Airport>> airportsResult = await GetAirportsResultAsync();
                OperationResult<AdditionalCrewConfiguration> additionaConfigResult = await _getAdditionalCrewConfiguration.ExecuteAsync();

                // Any failure or empty payload from either source marks the screen as errored. The
                // fields below are then left as they were, so a failed refresh does not clear
                // earlier data.
                HasErrors = !airportsResult.IsSuccess || airportsResult.Data.IsNullOrEmpty() || !additionaConfigResult.IsSuccess || additionaConfigResult.Data.IsEmpty;

                if (HasErrors)
                    return;

                // A fresh, empty request replaces whatever the user had entered before the
                // refresh.
                AdditionalCrew = new AdditionalCrew();

                AirportsSuggestions = airportsResult.Data.ToObservableCollection();

                // The backing field is assigned directly, so no change notification is raised for
                // AdditionalCrewConfiguration. The Schengen and territory dialogs read this field
                // later.
                _additionalCrewConfiguration = additionaConfigResult.Data;

                // Passes the maximum window first and the minimum second, each as total minutes: a
                // 120-minute max and 30-minute min give the arguments 120 and 30.
                // ShowTimeErrorAsync reuses this text.
                AdditionalCrewConfigurationString = $@"{string.Format(AppResources.AdditionalCrew_FrameInfo, _additionalCrewConfiguration.CreationMaxMinutes.TotalMinutes, _additionalCrewConfiguration.CreationMinMinutes.TotalMinutes)}";
            }
            catch
            {
                SnackBarService.ShowSnack(AppResources.SnackBar_Generic_Error, height: 51, typeFaceStyle: TypeFaceStyleEnum.Bold, snackColor: Color.FromRgb(210, 70, 12));
            }
        }

        private async Task RefreshAdditionalCrewRequestAsync()
        {
            IsRefreshing = true;

            await RefreshAdditionalCrewImplAsync();

            IsRefreshing = false;
        }

        /// <summary>
        /// Runs from SendRequestCommand. The connection check may show both a dialog and a
        /// snackbar, and sending proceeds only when connected.
        /// </summary>
        private async void SendRequestAsync()
        {
            if (await CheckConnection(hasToShowDialog:true, showSnackBar:true))
            {
                // The request must come from a successful load (no HasErrors) and pass its own
                // IsValid check before anything is sent.
                if (!HasErrors && this.AdditionalCrew != null && this.AdditionalCrew.IsValid())
                {
                    try
                    {
                        BusyText = AppResources.AdditionalCrew_SendingRequest;
                        IsBusy = true;

                        List<AdditionalCrewEntity> crewList = await _managementAdditionalCrew.SendAdditionalCrewRequestAsync(AdditionalCrew.ToEntity());

                        // Busy is cleared before the snackbar and navigation so the overlay does
                        // not stay over the closing screen.
                        IsBusy = false;

                        SnackBarService.ShowSnack(AppResources.AdditionalCrew_RequestSent);

                        // The screen is closed before the callback runs, so the caller receives
                        // the new list after this view model is gone.
                        await NavigationService.Close(this);

                        _refreshListAction(crewList);
                    }
                    catch (HttpClientApiException hex)
                    {
                        IsBusy = false;

                        // Each API status is mapped to a specific explanation. For example, 403
                        // leads to the Schengen dialog and 412 to the creation-window text.
                        // Unmapped codes fall to the generic snackbar.
                        switch (hex.StatusCode)
                        {
                            case HttpStatusCode.Forbidden:
                                await ShowSchengenErrorAsync();
                                break;
                            case HttpStatusCode.PreconditionFailed:
                                await ShowTimeErrorAsync();
                                break;
                            case HttpStatusCode.LengthRequired:
                                await ShowCountryAirportErrorAsync();
                                break;
                            case HttpStatusCode.NotAcceptable:
                                await ShowTerritoryErrorAsync();
                                break;
                            case HttpStatusCode.NotFound:
                                await MessageService.ShowTitleImageAlert(AppResources.AdditionalCrew_FlightNotFound_Title,
                                                                         AppResources.AdditionalCrew_FlightNotFound_Desc,
                                                                         AppResources.DisplayAlert_Default_Button_OK);
                                break;
                            case HttpStatusCode.Conflict:
                                await MessageService.ShowTitleImageAlert(AppResources.AdditionalCrew_RequestAlreadyCreated_Title,
                                                                         AppResources.AdditionalCrew_RequestAlreadyCreated_Desc,
                                                                         AppResources.DisplayAlert_Default_Button_OK);
                                break;
                            case HttpStatusCode.ExpectationFailed:
                                await MessageService.ShowTitleImageAlert(AppResources.AdditionalCrew_RequestAlreadyRejected_Title,
                                                                         AppResources.AdditionalCrew_RequestAlreadyRejected_Desc,
                                                                         AppResources.DisplayAlert_Default_Button_OK);
                                break;
                            case HttpStatusCode.RequestEntityTooLarge:
                                await MessageService.ShowTitleImageAlert(AppResources.AdditionalCrew_CrewOperatingFlight_Title,
                                                                         AppResources.AdditionalCrew_CrewOperatingFlight_Desc,
                                                                         AppResources.DisplayAlert_Default_Button_OK);
                                break;
                            default:
                                SnackBarService.ShowSnack(AppResources.SnackBar_Generic_Error, height: 51, typeFaceStyle: TypeFaceStyleEnum.Bold, snackColor: Color.FromRgb(210, 70, 12));
                                break;
                        }
                    }
                    catch (Exception)
                    {
                        IsBusy = false;

                        SnackBarService.ShowSnack(AppResources.SnackBar_Generic_Error, height: 51, typeFaceStyle: TypeFaceStyleEnum.Bold, snackColor: Color.FromRgb(210, 70, 12));
                    }
                }
                else
                {
                    SnackBarService.ShowSnack(AppResources.Reports_Validation_Error_Message_Generic, height: 51, typeFaceStyle: TypeFaceStyleEnum.Bold, snackColor: Color.FromRgb(210, 70, 12));
                }
            }
        }

        private async Task ShowSchengenErrorAsync()
        {
            // The flight counts as not Schengen when either departure or arrival is configured as
            // SchengenEnum.No. Only then does the dialog use the not-Schengen title and text;
            // otherwise it uses the generic cannot-request title with the Schengen error
            // description.
            bool isNotSchengen = _additionalCrewConfiguration.AllowedDepartureSchengen == SchengenEnum.No || _additionalCrewConfiguration.AllowedArrivalSchengen == SchengenEnum.No;

            var title = isNotSchengen ? AppResources.AdditionalCrew_FlightNotSchengen_Title : AppResources.AdditionalCrew_CannotRequestError_Title;
            var desc = isNotSchengen ? AppResources.AdditionalCrew_FlightNotShengen_Desc : AppResources.AdditionalCrew_FlightSchengenError_Description;

            await MessageService.ShowTitleImageAlert(title, desc, AppResources.DisplayAlert_Default_Button_OK);
        }

        private async Task ShowTerritoryErrorAsync()
        {
            // With AllowedTerritory set to InTerritory the international-flight description is
            // shown; any other setting shows the national-flight description.
            bool isInternationalTerritory = _additionalCrewConfiguration.AllowedTerritory == TerritoryEnum.InTerritory;

            var title = AppResources.AdditionalCrew_CannotRequestError_Title;
            var desc = isInternationalTerritory ? AppResources.AdditionalCrew_InternationalFlightError_Description : AppResources.AdditionalCrew_NationalFlightError_Description;

            await MessageService.ShowTitleImageAlert(title, desc, AppResources.DisplayAlert_Default_Button_OK);
        }

        private async Task ShowTimeErrorAsync()
        {
            var title = AppResources.AdditionalCrew_CannotRequestError_Title;
            // Reuses the min/max creation window text built by the last successful load.
            var desc = AdditionalCrewConfigurationString;

            await MessageService.ShowTitleImageAlert(title, desc, AppResources.DisplayAlert_Default_Button_OK);
        }

        private async Task ShowCountryAirportErrorAsync()
        {
            // Uses the same description as the international-flight case of
            // ShowTerritoryErrorAsync.
            await MessageService.ShowTitleImageAlert(AppResources.AdditionalCrew_CannotRequestError_Title, AppResources.AdditionalCrew_InternationalFlightError_Description, AppResources.DisplayAlert_Default_Button_OK);
        }
    }
}
