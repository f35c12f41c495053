/*
 * Loads the additional crew configuration and the seat catalogue, then fetches the additional crew
 * requests and shows them as two lists grouped by flight: active requests and old ones.
 * Initialization, resume and the refresh command all go through LoadConfigurationAndRequests,
 * which stores the configuration in _config and the seats in _seats and then calls LoadListAsync.
 * The status and seat commands open bottom sheets whose options call ChangeStatusAsync or
 * AssignSeatAsync. Those rebuild both lists from the full list the management service returns. The
 * seat picker and the info string read _seats and _config, so they depend on a load that got past
 * both checks.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.AdditionalCrew.Seats.ValueObject;
using WelsaLin.Domain.AdditionalCrew.ValueObject;
using WelsaLin.UseCases.AdditionalCrew.AdditionalCrewConfiguration;
using WelsaLin.UseCases.AdditionalCrew.Seats;
using Gardaria.Employee.Notify.BL;
using Gardaria.Employee.Notify.BL.IManagement;
using Gardaria.Employee.Notify.Entities.DataModel.AdditionalCrew;
using Gardaria.Employee.Notify.Entities.DataModel.AdditionalCrew.Enum;
using Gardaria.Employee.Entities.Exceptions;
using Gardaria.Employee.Services.Models;
using Gardaria.Employee.MVVM.Models;
using Gardaria.Employee.MVVM.ViewModels.Base.New;
using Gardaria.Employee.Notify.MVVM.Extensions;
using Gardaria.Employee.Notify.MVVM.Models;
using Gardaria.Employee.Notify.MVVM.Models.AdditionalCrew;
using AdditionalCrew = Gardaria.Employee.Notify.Entities.DataModel.AdditionalCrew.AdditionalCrew;
using Gardaria.Employee.Notify.MVVM.Extensions;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Notify.Services.IServices;
using Gardaria.Employee.Services.IModels;
using Gardaria.Employee.Services.IServices;
using Xamarin.Forms;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WelsaLin.Domain.AdditionalCrew.ValueObject;

namespace Gardaria.Employee.Notify.MVVM.ViewModels
{
    /// <summary>
    /// Holds the two grouped request lists, their empty flags and the error flag that the page
    /// binds to, plus the commands that open the status and seat bottom sheets.
    /// </summary>
    public class AdditionalCrewManagementViewModel : BaseViewModel, ILiveCycleExtendedViewModel
    {
        #region Private properties
        private readonly IManagementAdditionalCrew _managementAdditionalCrew;
        private readonly IBottomSheetDialogService _serviceBottomSheetDialog;
        private readonly GetSeatsFromLocalOrApiIfNeededApplicationService _seatsFromLocalService;
        private readonly INativeAlertDialogService _dialogsService;
        /// <summary>
        /// Set to true when the configuration or the seats are missing or empty, and reset to false
        /// after a load that gets past both checks.
        /// </summary>
        private bool _hasErrors;
        private readonly GetAdditionalCrewConfigurationFromLocalOrApiIfNeededApplicationService _getAdditionalCrewConfiguration;
        /// <summary>
        /// Null until the first load that returns a non-empty configuration; LoadListAsync reads
        /// MaxSearchTimeSendAims from it.
        /// </summary>
        private AdditionalCrewConfiguration _config;
        #endregion Private Properties
        /// <summary>
        /// Unlike the SetProperty-based properties below, the setter raises PropertyChanged on
        /// every assignment, even when the value does not change.
        /// </summary>
        public bool HasErrors
        {
            get => _hasErrors;
            set
            {
                _hasErrors = value;
                RaisePropertyChanged(() => HasErrors);
            }
        }
        #region Get & Set
        private bool _isActiveEmptyList
            ;
        /// <summary>
        /// Only the ActiveRequest setter writes this flag, so it always matches whether the last
        /// assigned active list has no groups.
        /// </summary>
        public bool IsActiveEmptyList { get => _isActiveEmptyList; private set => SetProperty(ref _isActiveEmptyList, value); }
        private bool _isOldEmptyList;
        public bool IsOldEmptyList { get => _isOldEmptyList; private set => SetProperty(ref _isOldEmptyList, value); }
        private string _additionalCrewConfigurationString;
        /// <summary>
        /// Holds the formatted text built in LoadListAsync from the configured search time.
        /// </summary>
        public string AdditionalCrewConfigurationString { get => _additionalCrewConfigurationString; set => SetProperty(ref _additionalCrewConfigurationString, value); }
        /// <summary>
        /// Provides the seat numbers and letters offered by the seat picker; it keeps its previous
        /// value when a later seat load fails.
        /// </summary>
        private WelsaLin.Domain.AdditionalCrew.Seats.ValueObject.Seats _seats;
        private MvxObservableCollection<ObservableGroupCollection<KeyFlightAdditionalCrew, AdditionalCrew>> _activeRequest;
        /// <summary>
        /// The setter recomputes IsActiveEmptyList right after storing the value, so it expects a
        /// non-null collection because it calls Any on it.
        /// </summary>
        public MvxObservableCollection<ObservableGroupCollection<KeyFlightAdditionalCrew, AdditionalCrew>> ActiveRequest
        {
            get => _activeRequest;
            set
            {
                SetProperty(ref _activeRequest, value);
                IsActiveEmptyList = !ActiveRequest.Any();
            }
        }
        private MvxObservableCollection<ObservableGroupCollection<KeyFlightAdditionalCrew, AdditionalCrew>> _oldActiveRequest;

        /// <summary>
        /// Mirrors ActiveRequest for requests whose ManagementActive is false, and keeps
        /// IsOldEmptyList in step with the value it stores.
        /// </summary>
        public MvxObservableCollection<ObservableGroupCollection<KeyFlightAdditionalCrew, AdditionalCrew>> OldRequest
        {
            get => _oldActiveRequest;
            set
            {
                SetProperty(ref _oldActiveRequest, value);
                IsOldEmptyList = !OldRequest.Any();
            }
        }

        /// <summary>
        /// These are expression-bodied properties, so each read of a command property creates a new
        /// command instance.
        /// </summary>
        public IMvxCommand<AdditionalCrew> ChangeStatusAdditionalCrewCommand => new MvxCommand<AdditionalCrew>(ShowBottomDialogStatus);
        public IMvxAsyncCommand RefreshAdditionalCrewRequestCommand => new MvxAsyncCommand(RefreshAdditionalCrewRequestAsync);

        public IMvxCommand<AdditionalCrew> AssignSeatCommand => new MvxCommand<AdditionalCrew>(GetSeatFromDialogs);
        #endregion Get & Set

        #region Constructor
        /// <summary>
        /// IQ11270 - Solicitar tripulantes adicionales al checkin [checkinApp] - APP
        /// Initializes a new instance of the <see cref="AdditionalCrewManagementViewModel"/> class.
        /// </summary>
        /// <param name="managementAdditionalCrew">The repository additional crew.</param>
        /// <param name="serviceBottomSheetDialog">The service bottom sheet dialog.</param>
        /// <param name="seatsFromLocalService">Application Service to get seats from local db.</param>
        /// <param name="dialogService">dialog service</param>
        /// <param name="getAdditionalCrewConfiguration">getAdditionalCrewConfiguration service</param>
        public AdditionalCrewManagementViewModel(
            IManagementAdditionalCrew managementAdditionalCrew,
            IBottomSheetDialogService serviceBottomSheetDialog,
            GetSeatsFromLocalOrApiIfNeededApplicationService seatsFromLocalService,
            INativeAlertDialogService dialogService,
            GetAdditionalCrewConfigurationFromLocalOrApiIfNeededApplicationService getAdditionalCrewConfiguration)
        {
            _dialogsService = dialogService;
            _managementAdditionalCrew = managementAdditionalCrew;
            _serviceBottomSheetDialog = serviceBottomSheetDialog;
            _seatsFromLocalService = seatsFromLocalService;
            _getAdditionalCrewConfiguration = getAdditionalCrewConfiguration;
            // Assigning empty collections through the setters sets both empty flags to true before
            // any data arrives.
            ActiveRequest = new MvxObservableCollection<ObservableGroupCollection<KeyFlightAdditionalCrew, AdditionalCrew>>();
            OldRequest = new MvxObservableCollection<ObservableGroupCollection<KeyFlightAdditionalCrew, AdditionalCrew>>();
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// On view model initialized.
        /// </summary>
        public override async Task InitializeAsync()
        {
            // The busy flag surrounds the whole load, including the connection check, the
            // configuration and seat fetches and the list fetch.
            IsBusy = true;
            await LoadConfigurationAndRequests();
            IsBusy = false;
        }

        /// <summary>
        /// Loads the configuration, the seats and the requested additional crew members
        /// </summary>
        private async Task LoadConfigurationAndRequests()
        {
            // When there is no connection, CheckConnection shows its dialog and the method
            // returns, leaving the current lists, _config, _seats and HasErrors unchanged.
            if (!await CheckConnection(hasToShowDialog: true))
            {
                return;
            }

            try
            {
                OperationResult<AdditionalCrewConfiguration> result = await _getAdditionalCrewConfiguration.ExecuteAsync();

                // Data is only read when IsSuccess is true, because the || stops at the first true
                // operand. A failed or empty configuration clears both lists and stops the load
                // before seats are fetched.
                if (!result.IsSuccess || result.Data.IsEmpty)
                {
                    // Because this assignment repeats the guard condition, HasErrors is set to
                    // true in this branch.
                    HasErrors = !result.IsSuccess || result.Data.IsEmpty;
                    ActiveRequest = new MvxObservableCollection<ObservableGroupCollection<KeyFlightAdditionalCrew, AdditionalCrew>>();
                    OldRequest = new MvxObservableCollection<ObservableGroupCollection<KeyFlightAdditionalCrew, AdditionalCrew>>();
                    return;
                }

                // The configuration is stored before the seats are checked, so a seat failure
                // leaves the new _config in place alongside the previous _seats.
                _config = result.Data;

                OperationResult<WelsaLin.Domain.AdditionalCrew.Seats.ValueObject.Seats> seats = await _seatsFromLocalService.ExecuteAsync();

                // Uses the same short-circuit as the configuration check: an unsuccessful result
                // or an empty seat catalogue clears both lists and sets the error flag.
                if (!seats.IsSuccess || seats.Data.IsEmpty)
                {
                    HasErrors = !seats.IsSuccess || seats.Data.IsEmpty;
                    ActiveRequest = new MvxObservableCollection<ObservableGroupCollection<KeyFlightAdditionalCrew, AdditionalCrew>>();
                    OldRequest = new MvxObservableCollection<ObservableGroupCollection<KeyFlightAdditionalCrew, AdditionalCrew>>();
                    return;
                }

                _seats = seats.Data;

                // LoadListAsync checks the connection again and catches its own exceptions, so
                // HasErrors is reset to false here even when the list fetch itself showed an error
                // snack.
                await LoadListAsync();
                HasErrors = false;
            }
            catch (Exception)
            {
                // Any exception from the configuration or seat services ends up here: the lists
                // and HasErrors keep their previous values, and a generic error snack is shown.
                SnackBarService.ShowSnack(
                    message: AppResources.SnackBar_Generic_Error,
                    action: null,
                    textButton: null,
                    snackColor: Color.FromRgb(210, 70, 12),
                    fontSize: 12,
                    height: 51,
                    left: 20,
                    bottom: 20,
                    right: 20,
                    typeFaceStyle: TypeFaceStyleEnum.SemiBold,
                    animationType: AnimationsEnum.NotAnimatedWithLongText);
            }
        }

        /// <summary>
        /// Loads the list data
        /// </summary>
        private async Task LoadListAsync()
        {
            if (!await CheckConnection(hasToShowDialog: true))
            {
                return;
            }

            try
            {
                // The total minutes of the configured MaxSearchTimeSendAims are inserted into the
                // resource format string to build the text shown above the lists.
                AdditionalCrewConfigurationString = string.Format(AppResources.AdditionalCrew_FrameInfoList, _config.MaxSearchTimeSendAims.TotalMinutes);
                var additionalCrewList = await _managementAdditionalCrew.GetManagementAdditionalCrewAsync();

                // Each item goes to exactly one of the two lists, depending on ManagementActive.
                // The fetched sequence is filtered twice, once for each list.
                ActiveRequest = BuildList(additionalCrewList.Where(item => item.ManagementActive));
                OldRequest = BuildList(additionalCrewList.Where(item => !item.ManagementActive));
            }
            catch (Exception)
            {
                SnackBarService.ShowSnack(
                    message: AppResources.SnackBar_Generic_Error,
                    action: null,
                    textButton: null,
                    snackColor: Color.FromRgb(210, 70, 12),
                    fontSize: 12,
                    height: 51,
                    left: 20,
                    bottom: 20,
                    right: 20,
                    typeFaceStyle: TypeFaceStyleEnum.SemiBold,
                    animationType: AnimationsEnum.NotAnimatedWithLongText);
            }
        }

        /// <summary>
        /// Runs the same load path as initialization, but drives IsRefreshing instead of IsBusy.
        /// </summary>
        private async Task RefreshAdditionalCrewRequestAsync()
        {
            IsRefreshing = true;
            await LoadConfigurationAndRequests();
            IsRefreshing = false;
        }

        /// <summary>
        /// Groups requests by the calendar date of FlightDateTime together with flight number, leg
        /// code and departure airport. Requests for the same flight, leg and airport at 08:00 and
        /// at 20:00 on the same day share one group, while a different leg code starts a new group.
        /// Groups keep the order in which each key first appears, and an empty input gives an empty
        /// collection.
        /// </summary>
        private static MvxObservableCollection<ObservableGroupCollection<KeyFlightAdditionalCrew, AdditionalCrew>> BuildList(IEnumerable<AdditionalCrew> list)
        {
            return list
                .GroupBy(item => new
                {
                    item.FlightDateTime.Date,
                    item.FlightNumber,
                    item.LegCode,
                    item.DepartureAirport
                }).Select(item => new ObservableGroupCollection<KeyFlightAdditionalCrew, AdditionalCrew>(
                        key: new KeyFlightAdditionalCrew
                        {
                            FlightDate = item.Key.Date,
                            FlightNumber = item.Key.FlightNumber,
                            LegCode = item.Key.LegCode,
                            DepartureAirport = item.Key.DepartureAirport
                        },
                        collection: item.ToList())).ToMvxObservableCollection();
        }

        /// <summary>
        /// Builds a one-option sheet that toggles the status: a Requested item is offered Approved,
        /// and an item in any other status is offered Requested.
        /// </summary>
        private void ShowBottomDialogStatus(AdditionalCrew additionalCrew)
        {
            AdditionalCrewStatusEnum statusToChange = additionalCrew.Status.Code == AdditionalCrewStatusEnum.Requested ?
                AdditionalCrewStatusEnum.Approved :
                AdditionalCrewStatusEnum.Requested;
            List<IBottomSheetItem> elements = new List<IBottomSheetItem>
            {
                new BottomSheetItem
                {
                    // The title follows the target status, so a move to Requested is worded as a
                    // rejection.
                    Title = statusToChange == AdditionalCrewStatusEnum.Approved? AppResources.AdditionalCrewManagement_ConfirmApproval : AppResources.AdditionalCrewManagement_ConfirmRejection,
                    Command = new Command(async () => await ChangeStatusAsync(additionalCrew, statusToChange))
                }
            };

            // The status change only runs if the user taps the option; closing the sheet does
            // nothing.
            _serviceBottomSheetDialog.ShowBottomSheet(elements, null);
        }

        /// <summary>
        /// The connection is checked before IsBusy is set, so being offline never toggles the busy
        /// indicator. On success, the service returns the full updated list and both grouped lists
        /// are rebuilt from it.
        /// </summary>
        public async Task ChangeStatusAsync(AdditionalCrew additionalCrew, AdditionalCrewStatusEnum statusToChange)
        {
            if (!await CheckConnection(hasToShowDialog: true))
            {
                return;
            }

            try
            {
                IsBusy = true;
                List<AdditionalCrew> result = await _managementAdditionalCrew.ChangeManagementAdditionalCrewStatusAsync(additionalCrew, statusToChange);
                ActiveRequest = BuildList(result.Where(item => item.ManagementActive));
                OldRequest = BuildList(result.Where(item => !item.ManagementActive));

                // The confirmation text depends on the target status, not on what the server
                // returned.
                SnackBarService.ShowSnack(
                  message: statusToChange == AdditionalCrewStatusEnum.Approved ? AppResources.AdditionalCrewManagement_ApprovalConfirmed : AppResources.AdditionalCrewManagement_RejectionConfirmed,
                  action: null,
                  textButton: null,
                  snackColor: null,
                  fontSize: 12,
                  height: 51,
                  left: 20,
                  bottom: 20,
                  right: 20,
                  typeFaceStyle: TypeFaceStyleEnum.SemiBold,
                  animationType: AnimationsEnum.NotAnimatedWithLongText);
            }
            catch (Exception e)
            {
                // Conflict and Forbidden responses from the API show an alert instead of the
                // generic snack; any other exception, including other HTTP status codes, falls
                // through to the else branch.
                if (e is HttpClientApiException httpClientApiException &&
                    (httpClientApiException.StatusCode == HttpStatusCode.Conflict || httpClientApiException.StatusCode == HttpStatusCode.Forbidden))
                {
                    // On a conflict the alert is shown and the lists are left as they were,
                    // without reloading.
                    if (httpClientApiException.StatusCode == HttpStatusCode.Conflict)
                    {
                        await MessageService.ShowTitleImageAlert(
                          title: AppResources.AdditionalCrewManagement_Approval_Conflict_Title,
                          message: AppResources.AdditionalCrewManagement_Approval_Conflict_Desc,
                          buttonText: AppResources.DisplayAlert_Default_Button_OK,
                          horizontalMessageAligment: TextAlignment.Center);
                    }
                    if (httpClientApiException.StatusCode == HttpStatusCode.Forbidden)
                    {
                        await MessageService.ShowTitleImageAlert(
                          title: AppResources.AdditionalCrew_Update_Forbidden_Title,
                          message: string.Empty,
                          buttonText: AppResources.DisplayAlert_Default_Button_OK,
                          horizontalMessageAligment: TextAlignment.Center);
                        // After a forbidden response the lists are reloaded with the stored
                        // _config, so the view shows the current server state.
                        await LoadListAsync();
                    }
                }
                else
                {
                    SnackBarService.ShowSnack(
                      message: AppResources.SnackBar_Generic_Error,
                      action: null,
                      textButton: null,
                      snackColor: Color.FromRgb(210, 70, 12),
                      fontSize: 12,
                      height: 51,
                      left: 20,
                      bottom: 20,
                      right: 20,
                      typeFaceStyle: TypeFaceStyleEnum.SemiBold,
                      animationType: AnimationsEnum.NotAnimatedWithLongText);
                }
            }
            finally
            {
                // The busy flag stays set while the alerts are awaited and the reload runs, and is
                // cleared whatever the outcome.
                IsBusy = false;
            }
        }

        /// <summary>
        /// A null seat means deallocation, and that choice also selects the confirmation text. A
        /// seat with Transportin set is the jump seat choice.
        /// </summary>
        private async Task AssignSeatAsync(AdditionalCrew additionalCrew, AdditionalCrewSeat seat)
        {
            if (!await CheckConnection(hasToShowDialog: true))
            {
                return;
            }

            try
            {
                IsBusy = true;
                List<AdditionalCrew> result = await _managementAdditionalCrew.AssingManagementAdditionalCrewSeatAsync(additionalCrew, seat);
                ActiveRequest = BuildList(result.Where(item => item.ManagementActive));
                OldRequest = BuildList(result.Where(item => !item.ManagementActive));

                SnackBarService.ShowSnack(
                   message: seat == null ? AppResources.AdditionalCrewManagement_SeatNotAllocated
                        : AppResources.AdditionalCrewManagement_SeatAllocated,
                   action: null,
                   textButton: null,
                   snackColor: null,
                   fontSize: 12,
                   height: 51,
                   left: 20,
                   bottom: 20,
                   right: 20,
                   typeFaceStyle: TypeFaceStyleEnum.SemiBold,
                   animationType: AnimationsEnum.NotAnimatedWithLongText);
            }
            catch (Exception e)
            {
                // Only Forbidden gets special handling here: an alert followed by a reload. A
                // conflict in this path falls to the generic error snack.
                if (e is HttpClientApiException httpClientApiException &&
                    httpClientApiException.StatusCode == HttpStatusCode.Forbidden)
                {
                    await MessageService.ShowTitleImageAlert(
                      title: AppResources.AdditionalCrew_Update_Forbidden_Title,
                      message: string.Empty,
                      buttonText: AppResources.DisplayAlert_Default_Button_OK,
                      horizontalMessageAligment: TextAlignment.Center);
                    await LoadListAsync();
                }
                else
                {
                    SnackBarService.ShowSnack(
                      message: AppResources.SnackBar_Generic_Error,
                      action: null,
                      textButton: null,
                      snackColor: Color.FromRgb(210, 70, 12),
                      fontSize: 12,
                      height: 51,
                      left: 20,
                      bottom: 20,
                      right: 20,
                      typeFaceStyle: TypeFaceStyleEnum.SemiBold,
                      animationType: AnimationsEnum.NotAnimatedWithLongText);
                }
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Offers a seat picker and a jump seat option, and adds a deallocate option only when the
        /// crew member holds a seat that is not empty. The picker reads _seats when it is tapped,
        /// so it relies on a successful earlier load.
        /// </summary>
        private void GetSeatFromDialogs(AdditionalCrew additionalCrew)
        {
            List<IBottomSheetItem> bottomSheetItems = new List<IBottomSheetItem>
            {
                new BottomSheetItem
                {
                    Title = AppResources.AdditionalCrewList_Seat,
                    Command = new Command(async () =>
                    {
                        (object number, object letter) datosToSend =
                        await _dialogsService.ShowDoublePickerDialog(
                            AppResources.AdditionalCrewManagement_Assign,
                            _seats.SeatNumbers.Cast<object>(),
                            _seats.SeatLetters,
                            false);

                        // A null number means the picker was dismissed, and nothing is assigned.
                        // Otherwise the picked number is unboxed to int and the letter is turned
                        // into a string, so choosing 12 and C gives Number 12 and Letter "C".
                        if (datosToSend.number != null)
                        {
                            await AssignSeatAsync(additionalCrew, new AdditionalCrewSeat
                            {
                                Number = (int)datosToSend.number,
                                Letter = datosToSend.letter.ToString()
                            });
                        }
                    })
                },
                new BottomSheetItem
                {
                    Title = AppResources.AdditionalCrewManagement_JumpSeat,
                    Command = new Command(async () => await AssignSeatAsync(additionalCrew, new AdditionalCrewSeat
                                                {
                                                    Transportin = true
                                                }))
                }
            };

            // The null check comes first, because IsEmptySeat is read only when a seat object
            // exists.
            if (additionalCrew.Seat != null && !additionalCrew.Seat.IsEmptySeat)
            {
                bottomSheetItems.Add(new BottomSheetItem
                {
                    Title = AppResources.AdditionalCrewManagement_DealocateSeat,
                    Command = new Command(async () => await AssignSeatAsync(additionalCrew, null))
                });
            }

            _serviceBottomSheetDialog.ShowBottomSheet(bottomSheetItems);
        }
        /// <summary>
        /// On resume event for view model, method from NavigationPage
        /// </summary>
        public async void OnResume()
        {
            // As an async void method, its caller cannot await it; it repeats the InitializeAsync
            // load, so the lists refresh each time the page resumes.
            IsBusy = true;
            await LoadConfigurationAndRequests();
            IsBusy = false;
        }

        /// <summary>
        /// On sleep method, NavigationPage.OnDisappearing
        /// </summary>
        public void OnSleep()
        {
        }
        #endregion Public methods
    }
}
