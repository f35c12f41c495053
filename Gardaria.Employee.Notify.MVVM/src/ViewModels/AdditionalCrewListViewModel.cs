/*
 * Shows the user's additional crew requests in up to two groups, active and old, and lets the user
 * create a new request or cancel one. Loading runs through LoadRequests on start, on resume and on
 * pull-to-refresh. It checks the connection, fetches the configuration, sets HasErrors if that
 * fails or is empty, and only then fetches the requests through LoadRequest. Each later list
 * update, whether from loading, cancelling or the creation page's callback, goes through
 * BuildGroupedList, which replaces the whole collection so IsEmptyList is recomputed. LoadRequest
 * reads the stored configuration, so it relies on a configuration fetch having run first.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.MVVM.Models;
using Gardaria.Employee.MVVM.ViewModels.Base.New;
using Gardaria.Employee.Notify.BL.IManagement;
using Gardaria.Employee.Notify.Entities.DataModel.AdditionalCrew;
using Gardaria.Employee.Notify.MVVM.Extensions;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.IModels;
using Gardaria.Employee.Services.IServices;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.AdditionalCrew.ValueObject;
using WelsaLin.UseCases.AdditionalCrew.AdditionalCrewConfiguration;
using Xamarin.Forms;
using GetAdditionalCrewConfigurationFromLocalOrApiIfNeededApplicationService = WelsaLin.UseCases.AdditionalCrew.AdditionalCrewConfiguration.GetAdditionalCrewConfigurationFromLocalOrApiIfNeededApplicationService;

namespace Gardaria.Employee.Notify.MVVM.ViewModels
{
    public class AdditionalCrewListViewModel : BaseViewModel, ILiveCycleExtendedViewModel
    {
        private readonly IManagementAdditionalCrew _managementAdditionalCrew;
        private readonly IBottomSheetDialogService _bottomSheetDialogService;

        private bool _isEmptyList;
        private bool _hasErrors;

        /// <summary>
        /// True when the configuration could not be obtained or came back empty, in which case no
        /// requests are loaded.
        /// </summary>
        public bool HasErrors
        {
            get => _hasErrors;
            set
            {
                // Raises the change notification on every assignment, even when the value is
                // unchanged.
                _hasErrors = value;
                RaisePropertyChanged(() => HasErrors);
            }
        }

        public bool IsEmptyList
        {
            get => _isEmptyList;
            private set => SetProperty(ref _isEmptyList, value);
        }

        /// <summary>
        /// Groups keyed by a localized header: at most two, with the active group always placed
        /// before the old one.
        /// </summary>
        private MvxObservableCollection<ObservableGroupCollection<string, AdditionalCrew>> _additionalCrewRequestList;

        public MvxObservableCollection<ObservableGroupCollection<string, AdditionalCrew>> AdditionalCrewRequestList
        {
            get => _additionalCrewRequestList;
            set
            {
                SetProperty(ref _additionalCrewRequestList, value);
                // Emptiness counts groups, not items, which works because BuildGroupedList never
                // adds an empty group. For example, an input of one active and three old requests
                // gives two groups and false, while an empty input gives no groups and true.
                IsEmptyList = !AdditionalCrewRequestList.Any();
            }
        }

        /// <summary>
        /// Overwritten on every LoadRequests run, even when the fetch failed; LoadRequest formats
        /// its MaxSearchTimeSendAims into the info text.
        /// </summary>
        private AdditionalCrewConfiguration _config;
        private readonly GetAdditionalCrewConfigurationFromLocalOrApiIfNeededApplicationService _getAdditionalCrewConfiguration;

        private string _additionalCrewConfigurationString;

        public string AdditionalCrewConfigurationString
        {
            get => _additionalCrewConfigurationString;
            set => SetProperty(ref _additionalCrewConfigurationString, value);
        }

        /// <summary>
        /// Each read of these properties builds a new command instance.
        /// </summary>
        public IMvxCommand NewAdditionalCrewCommand => new MvxCommand(NewAdditionalCrew);

        public IMvxAsyncCommand RefreshAdditionalCrewRequestCommand =>
            new MvxAsyncCommand(RefreshAdditionalCrewRequest);

        public IMvxCommand<AdditionalCrew> DeleteDeleteActiveAdditionalCrewRequestCommand => new MvxCommand<AdditionalCrew>(DeleteActiveAdditionalCrewRequest);

        public AdditionalCrewListViewModel(IManagementAdditionalCrew managementAdditionalCrew, 
            IBottomSheetDialogService bottomSheetDialogService,
            GetAdditionalCrewConfigurationFromLocalOrApiIfNeededApplicationService getAdditionalCrewConfiguration)
        {
            _managementAdditionalCrew = managementAdditionalCrew;
            _bottomSheetDialogService = bottomSheetDialogService;
            // Starts with an empty collection, so IsEmptyList is true at first and
            // NewAdditionalCrew can call Any on it straight away.
            AdditionalCrewRequestList = new MvxObservableCollection<ObservableGroupCollection<string, AdditionalCrew>>();
            _getAdditionalCrewConfiguration = getAdditionalCrewConfiguration;
        }

        public override async Task InitializeAsync()
        {
            IsBusy = true;
            await LoadRequests();
            IsBusy = false;
        }

        public async Task LoadRequests()
        {
            // Without a connection it returns early, leaving the list and HasErrors as they were.
            if (!await CheckConnection())
                return;

            try
            {
                var config = await _getAdditionalCrewConfiguration.ExecuteAsync();

                // Short-circuit evaluation means Data is only read when IsSuccess is true.
                HasErrors = !config.IsSuccess || config.Data.IsEmpty;

                _config = config.Data;

                // On a configuration error the displayed list is left unchanged.
                if(HasErrors)
                    return;

                await LoadRequest();
            }
            catch (Exception e)
            {
                // LoadRequest handles its own exceptions, so this catch mainly covers the
                // configuration fetch.
                SnackBarService.ShowSnack(AppResources.SnackBar_Generic_Error, null, null, null, Color.FromRgb(210, 70, 12));
            }
        }

        private async Task RefreshAdditionalCrewRequest()
        {
            // Uses IsRefreshing rather than IsBusy so the pull-to-refresh indicator is the one
            // shown.
            IsRefreshing = true;
            await LoadRequests();
            IsRefreshing = false;
        }

        private void DeleteActiveAdditionalCrewRequest(AdditionalCrew additionalCrew)
        {
            // A sheet with a single item; the request is cancelled only when the user picks that
            // item.
            _bottomSheetDialogService.ShowBottomSheet(new List<IBottomSheetItem>
            {
                new BottomSheetItem
                {
                    Title = AppResources.AdditionalCrewList_DeleteRequest, 
                    Command = new MvxCommand(() => DeleteRequest(additionalCrew)),
                }
            });
        }

        /// <summary>
        /// Runs from a synchronous MvxCommand, so its exceptions are handled here rather than by a
        /// caller.
        /// </summary>
        private async void DeleteRequest(AdditionalCrew additionalCrew)
        {
            if (!await CheckConnection(true, true, false))
                return;

            IsBusy = true;

            try
            {
                var listProvided = await _managementAdditionalCrew.CancelAdditionalCrewRequestAsync(additionalCrew);

                // The cancel call returns the updated requests, which replace the displayed list
                // without a separate fetch.
                BuildGroupedList(listProvided);

                SnackBarService.ShowSnack(AppResources.AdditionalCrewList_Request_Cancelled);
            }
            catch (Exception e)
            {
                // A Forbidden response shows an alert and then reloads from the server so the list
                // matches the current state. Any other failure only shows a snackbar and keeps the
                // current list.
                if(e is Gardaria.Employee.Entities.Exceptions.HttpClientApiException { StatusCode: System.Net.HttpStatusCode.Forbidden }) 
                {
                    await MessageService.ShowTitleImageAlert(AppResources.AdditionalCrew_Update_Forbidden_Title, string.Empty, AppResources.DisplayAlert_Default_Button_OK);
                    await LoadRequest();
                }
                else
                {
                    SnackBarService.ShowSnack(AppResources.SnackBar_Generic_Error, null, null, null, Color.FromRgb(210, 70, 12));
                }
            }

            // Placed after the try/catch so the busy flag clears after both success and handled
            // failures.
            IsBusy = false;
        }

        private async void NewAdditionalCrew()
        {
            // When any active request exists, BuildGroupedList puts the active group first, so the
            // first item's RequestActive shows whether one exists. For example, with only old
            // requests the first item is inactive, no alert appears and navigation proceeds.
            if (AdditionalCrewRequestList.Any() && AdditionalCrewRequestList.FirstOrDefault().FirstOrDefault().RequestActive)
            {
                await MessageService.ShowTitleImageAlert(AppResources.AdditionalCrewList_Request_Already_Active_Title,
                AppResources.AdditionalCrewList_Request_Already_Active_Desc,
                AppResources.DisplayAlert_Default_Button_OK);

                return;
            }

            // Passes RefreshOnRequestCreated as the parameter so the creation page can hand back
            // the new list.
            await NavigationService.Navigate<AdditionalCrewViewModel, Action<List<AdditionalCrew>>>(
                RefreshOnRequestCreated,
                null,
                default);
        }

        private async Task LoadRequest()
        {
            try
            {
                BuildGroupedList(await _managementAdditionalCrew.GetAdditionalCrewsAsync());

                // Shows the whole minutes of the configured search time; for example, a 30-minute
                // span is formatted as 30.
                AdditionalCrewConfigurationString =
                    string.Format(AppResources.AdditionalCrew_FrameInfoList, _config.MaxSearchTimeSendAims.TotalMinutes);
            }
            catch (Exception e)
            {
                SnackBarService.ShowSnack(AppResources.SnackBar_Generic_Error, null, null, null, Color.FromRgb(210, 70, 12));
            }
        }

        /// <summary>
        /// Splits requests by RequestActive, keeping input order within each group and skipping
        /// empty groups. A new collection is built and assigned in one step so the setter updates
        /// IsEmptyList and the binding once.
        /// </summary>
        private void BuildGroupedList(IReadOnlyCollection<AdditionalCrew> list)
        {
            var observable = new MvxObservableCollection<ObservableGroupCollection<string, AdditionalCrew>>();

            if (list.Any(additional => additional.RequestActive))
            {
                observable.Add(new ObservableGroupCollection<string, AdditionalCrew>(
                    AppResources.AdditionalCrewList_ActiveRequest,
                    list.Where(c => c.RequestActive).ToList()));
            }

            if (list.Any(additional => !additional.RequestActive))
            {
                observable.Add(new ObservableGroupCollection<string, AdditionalCrew>(
                    AppResources.AdditionalCrewList_OldRequest,
                    list.Where(c => !c.RequestActive).ToList()));
            }

            AdditionalCrewRequestList = observable;
        }

        private void RefreshOnRequestCreated(List<AdditionalCrew> list)
        {
            BuildGroupedList(list);
        }

        /// <summary>
        /// Reloads just as InitializeAsync does, so requests changed while the app was in the
        /// background show up.
        /// </summary>
        public async void OnResume()
        {
            IsBusy = true;
            await LoadRequests();
            IsBusy = false;
        }

        public void OnSleep()
        {
        }
    }
}
