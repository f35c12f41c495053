/*
 * Shows a flight activity's absent crew members and lets the user select some of them and report
 * their absence. Prepare stores the parameter and then loads crew photos. EnableInformModeCommand
 * puts every row into selection mode, CrewSelectedCommand toggles one row and refreshes the count
 * on the send button, and SendInformAbsenceCommand sends the selection as a handover in the crew
 * absence category. The parameter object is shared: InformAbsentCrews overwrites its Crews with
 * the selection before SendRequest converts it. IsBusy covers both the photo load and the send.
 */
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.Notify.MVVM.Extensions;
using Gardaria.Employee.Notify.MVVM.Models.Calendar.FlightActivity;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.MVVM.ViewModels.Base.New;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.Calendar.ValueObject.Activities;
using WelsaLin.Domain.Flights.ValueObject.Base;
using WelsaLin.UseCases.Common.Crew;
using WelsaLin.UseCases.Handover;

namespace Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.Activities.Flight
{
    public class FlightActivityCrewsViewModel : BaseViewModel, IMvxViewModel<ActivityAbsentCrewModel>
    {
        #region Fields
        private readonly SendHandoverWithCategory _sendHandoverWithCategory;
        private readonly GetPhotosFromApiOrLocalApplicationService _getCrewPhotos;
        List<AbsentCrewModel> _crews;
        ActivityAbsentCrewModel _model;
        FlightActivity _activity;
        FlightExtended _currentFlight;
        string _sendButtonText;
        bool _isInformModeEnabled;
        bool _isUserCaptain;
        #endregion

        #region Public Properties
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        public FlightExtended CurrentFlight
        {
            get { return _currentFlight; }
            set
            {
                SetProperty(ref _currentFlight, value);
            }
        }
        public List<AbsentCrewModel> Crews
        {
            get
            {
                return _crews;
            }
            set
            {
                SetProperty(ref _crews, value);
            }
        }

        public string SendButtonText
        {
            get
            {
                return _sendButtonText;
            }
            set
            {
                SetProperty(ref _sendButtonText, value);
            }
        }
        public bool IsInformModeEnabled
        {
            get
            {
                return _isInformModeEnabled;
            }
            set
            {
                SetProperty(ref _isInformModeEnabled, value);
            }
        }
        public bool IsUserCaptain
        {
            get
            {
                return _isUserCaptain;
            }
            set
            {
                SetProperty(ref _isUserCaptain, value);
            }
        }
        #endregion

        #region Constructor
        public FlightActivityCrewsViewModel(SendHandoverWithCategory sendHandoverWithCategory,
            GetPhotosFromApiOrLocalApplicationService getCrewPhotos)
        {
            _sendHandoverWithCategory = sendHandoverWithCategory;
            _getCrewPhotos = getCrewPhotos;
            BusyText = AppResources.Loading_Wait_Moment;
        }
        #endregion

        #region Commands
        /// <summary>
        /// Command EnableInformModeCommand.
        /// </summary>
        public IMvxCommand EnableInformModeCommand
        {
            // Each getter wraps the private method in a new command instance on every read.
            get { return new MvxCommand(EnableInformMode); }
        }
        /// <summary>
        /// Command CrewSelectedCommand.
        /// </summary>
        public IMvxCommand<AbsentCrewModel> CrewSelectedCommand
        {
            get { return new MvxCommand<AbsentCrewModel>(CrewSelected); }
        }
        /// <summary>
        /// Command SendInformAbsenceCommand.
        /// </summary>
        public IMvxCommand SendInformAbsenceCommand
        {
            get { return new MvxCommand(InformAbsentCrews); }
        }
        /// <summary>
        /// Command CancelInformAbsenceCommand.
        /// </summary>
        public IMvxCommand CancelInformAbsenceCommand
        {
            get { return new MvxCommand(CancelInformMode); }
        }

        #endregion

        #region MvvmCross methods
        /// <summary>
        /// This is async void, so navigation does not wait for photos to load. Crews is null when
        /// the parameter has no crews, and the photo lookup is then skipped.
        /// </summary>
        public async void Prepare(ActivityAbsentCrewModel parameter)
        {
            // _model holds the parameter object itself, so the later assignment to _model.Crews
            // changes that same object.
            _model = parameter;
            _activity = parameter.Activity;
            // This assigns the backing field rather than the property, so no change notification
            // is raised for CurrentFlight here.
            _currentFlight = parameter.CurrentFlight;
            IsUserCaptain = parameter.IsUserCaptain;

            // ToList creates a new list, so list changes made here do not alter parameter.Crews.
            Crews = parameter?.Crews?.ToList();

            if (Crews != null)
            {
                await GetCrewPhotosAsync();
            }
        }
        #endregion

        #region Private Methods
        private void CancelInformMode()
        {
            IsInformModeEnabled = false;

            // Clearing both flags resets every row, so the next EnableInformMode starts with
            // nothing selected.
            Crews.ForEach(absentCrew =>
            {
                absentCrew.IsSelectionEnabled = false;
                absentCrew.IsSelected = false;
            });
        }

        private void EnableInformMode()
        {
            IsInformModeEnabled = true;

            Crews.ForEach(absentCrew =>
            {
                absentCrew.IsSelectionEnabled = true;
                absentCrew.IsSelected = false;
            });

            // An empty argument formats the label without a count, the same as the zero-selection
            // case in CrewSelected.
            SendButtonText = string.Format(AppResources.Calendar_Activity_Flight_Crew_InformAbsent, string.Empty);
        }

        private void CrewSelected(AbsentCrewModel crew)
        {
            crew.IsSelected = !crew.IsSelected;

            var numberSelected = Crews.Count(absentCrew => absentCrew.IsSelected);
            // With 2 rows selected the argument is " (2)". With none it is empty, so the label
            // shows no count.
            var numerSelectedWithParenthesis = numberSelected == 0 ? string.Empty : $" ({numberSelected})";

            SendButtonText = string.Format(AppResources.Calendar_Activity_Flight_Crew_InformAbsent, numerSelectedWithParenthesis);
        }

        /// <summary>
        /// This is async void, so the command does not await the send. The connection check runs
        /// before IsBusy is set, so a failed check leaves the busy state unchanged.
        /// </summary>
        async void InformAbsentCrews()
        {
            if (!await CheckConnection(false, true, true))
            {
                return;
            }

            IsBusy = true;
            var selectedCrews = Crews.Where(absentCrew => absentCrew.IsSelected).ToList();

            // With nothing selected, busy is cleared and no request is made.
            if (!selectedCrews.Any())
            {
                IsBusy = false;
                return;
            }

            // Replacing the model's Crews with only the selected rows limits the handover built in
            // SendRequest to those crews.
            _model.Crews = selectedCrews;

            await SendRequest();
        }

        private async Task GetCrewPhotosAsync()
        {
            IsBusy = true;

            // One request covers every crew id. The loops below copy each returned photo onto
            // every row with the same CrewId, and a row with no returned photo keeps its current
            // Photo.
            var getPhotosResult = await _getCrewPhotos.GetPhotosAsync(Crews.Select(c => c.CrewId));
            if(getPhotosResult.IsSuccess)
            {
                foreach (var crew in getPhotosResult.Data)
                {
                    foreach (var absentCrew in Crews)
                    {
                        if(absentCrew.CrewId == crew.CrewId)
                        {
                            absentCrew.Photo = crew.Photo;
                        }
                    }
                }
            }
            else
            {
                // On failure no photos are assigned, and only a snack error is shown.
                ShowSnackError(AppResources.Calendar_Crew_Photo_DownloadingError);
            }

            IsBusy = false;
        }

        private async Task SendRequest()
        {
            var handover = _model.ToHandoverEntity();

            var result = await _sendHandoverWithCategory.ExecuteAsync(handover, WelsaLin.Domain.Handover.Enum.Category.CrewAbsence);

            // Both a failed call and a successful call whose Data is false count as failure. The
            // error is tracked and shown, and busy is cleared, but inform mode and the current
            // selection stay as they were.
            if (!result.IsSuccess || !result.Data)
            {
                FirebaseAnalyticsService.TrackNotifyErrorEvent("send_crewabsence_flightactivity", result.Errors);
                ShowSnackError(AppResources.Calendar_Activity_Flight_Crews_Inform_Absence_Error);
                IsBusy = false;
                return;
            }

            FirebaseAnalyticsService.TrackNotifySuccessEvent("send_crewabsence_flightactivity");
            ShowSnackSuccess(AppResources.Calendar_Activity_Flight_Crews_Inform_Absence_Success);
            // Leaves selection mode and clears every row's selection, but _model.Crews still holds
            // the subset that was sent.
            CancelInformMode();
            IsBusy = false;
        }
        #endregion
    }
}
