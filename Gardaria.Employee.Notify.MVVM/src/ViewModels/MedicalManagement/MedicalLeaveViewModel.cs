/*
 * Drives one form that creates, updates or discharges a medical leave, depending on the action
 * passed in at navigation, and hands a bool back to the caller. Prepare copies the action and two
 * country flags from the navigation model and builds the form model. When a leave already exists,
 * Prepare fills the form from it. Submitting passes through up to two dialogs: a warning when
 * unblocked files are attached, then, for a new leave only, a choice that decides whether a
 * handover is requested. SendMedicalLeave then checks the connection and validation and calls the
 * service that matches the action. It reports the outcome through snackbars and analytics events,
 * and closes with true only on success.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.MVVM.Models.Utils;
using Gardaria.Employee.MVVM.ViewModels.Base.New;
using Gardaria.Employee.Notify.MVVM.Models.MedicalLeave;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.IServices;
using WelsaLin.CrossCutting;
using WelsaLin.UseCases.Handover;
using WelsaLin.UseCases.MedicalManagement;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.MVVM.ViewModels.MedicalManagement
{
    /// <summary>
    /// Receives its NavigationMedicalLeaveModel in Prepare and returns a bool to the Navigate call
    /// awaiting it; the only close in this class passes true, after a successful send.
    /// </summary>
    public class MedicalLeaveViewModel : BaseViewModel, IMvxViewModel<NavigationMedicalLeaveModel, bool>, IMvxViewModelResult<bool>
    {
        private readonly DischargeMedicalLeaveApplicationService _dischargeMedicalLeave;
        private readonly SendMedicalLeaveApplicationService _sendMedicalLeave;
        private readonly UpdateMedicalLeaveApplicationService _updateMedicalLeave;
        private readonly SendHandoverWithCategory _sendHandoverWithCategory;

        private string _pageTitle;
        public string MedicalLeavePageTitle
        {
            get => _pageTitle;
            set => SetProperty(ref _pageTitle, value);
        }

        /// <summary>
        /// Starts true so a new leave can set its begin field; Prepare clears it for update and
        /// discharge.
        /// </summary>
        private bool _canEditBegin = true;
        public bool CanEditBegin {
            get => _canEditBegin;
            set => SetProperty(ref _canEditBegin, value);
        }

        private bool _canSendFiles;
        public bool CanSendfiles {
            get => _canSendFiles;
            set => SetProperty(ref _canSendFiles, value);
        }

        private bool _autoDischarge;
        public bool AutoDischarge
        {
            get => _autoDischarge;
            set => SetProperty(ref _autoDischarge, value);
        }

        private MedicalLeaveModel _model;
        public MedicalLeaveModel Model
        {
            get => _model;
            set => SetProperty(ref _model, value);
        }

        /// <summary>
        /// Set once in Prepare; it selects the service, the analytics names and the messages in
        /// SendMedicalLeave, and whether the handover prompt is shown.
        /// </summary>
        public MadicalLeaveAction Action { get; private set; }

        /// <summary>
        /// The getter builds a new MvxCommand on every read, each wrapping
        /// OpenPrivacyConfirmationPopUp.
        /// </summary>
        public IMvxCommand OpenConfirmationPopUpCommand { get => new MvxCommand(OpenPrivacyConfirmationPopUp); }

        public MedicalLeaveViewModel(SendMedicalLeaveApplicationService sendMedicalLeave, UpdateMedicalLeaveApplicationService extendMedicalLeave,
            DischargeMedicalLeaveApplicationService dischargeMedicalLeave, SendHandoverWithCategory sendHandoverWithCategory)
        {
            _sendMedicalLeave = sendMedicalLeave;
            _updateMedicalLeave = extendMedicalLeave;
            _dischargeMedicalLeave = dischargeMedicalLeave;
            _sendHandoverWithCategory = sendHandoverWithCategory;
        }

        public TaskCompletionSource<object> CloseCompletionSource { get; set; }


        /// <summary>
        /// The title is first set to the default and then overridden for update and discharge, so a
        /// send action keeps the default title and an editable begin field.
        /// </summary>
        public void Prepare(NavigationMedicalLeaveModel parameter)
        {
            Action = parameter.Action;
            CanSendfiles = parameter.Configuration.CountryConfiguration.AppendFiles;
            AutoDischarge = parameter.Configuration.CountryConfiguration.AutoDischarge;
            Model = new MedicalLeaveModel(parameter);
            MedicalLeavePageTitle = AppResources.MedicalLeave_Title;

            switch (parameter.Action)
            {
                case MadicalLeaveAction.UpdateMedicalLeave:
                    MedicalLeavePageTitle = AppResources.MedicalManagement_NotifyUpdate;
                    CanEditBegin = false;
                    break;
                case MadicalLeaveAction.DischargeMedicalLeave:
                    MedicalLeavePageTitle = AppResources.MedicalManagement_NotifyDischarge;
                    CanEditBegin = false;
                    break;
            }

            // Runs after the model is built from the parameter, so values from an existing leave
            // overwrite what the constructor set.
            if (parameter.Configuration.MedicalLeave != null)
            {
                Model.FillFromEntity(parameter.Configuration.MedicalLeave);
            }
        }

        /// <summary>
        /// Counts only files whose IsBlocked is false: with two files that are both blocked, the
        /// warning is skipped. Confirming the warning continues to the next step, while the cancel
        /// button has a null callback, so cancelling stops the send.
        /// </summary>
        public async void OpenPrivacyConfirmationPopUp()
        {
            if (!Model.Files.Value.Where(file => !file.IsBlocked).IsNullOrEmpty())
            {
                await MessageService.ShowConfirmationImage(AppResources.MedicalLeave_AttachedFiles_Warning, string.Empty, AppResources.MedicalLeave_AttachedFiles_Cancel, null, AppResources.MedicalLeave_AttachedFiles_Confirm, OpenNotifyCrewControlPopUp, false);
            }
            else
            {
                OpenNotifyCrewControlPopUp();
            }
        }

        /// <summary>
        /// For a new leave, the confirm button sends with a handover request and the other button
        /// sends without one; update and discharge skip this dialog and send directly.
        /// </summary>
        public async void OpenNotifyCrewControlPopUp()
        {
			if (Action == MadicalLeaveAction.SendMedicalLeave)
            {
                await MessageService.ShowConfirmationImage(
                    AppResources.MedicalLeave_SickLeave_Within_3_Hours_Title,
                    AppResources.MedicalLeave_SickLeave_Within_3_Hours_Message,
                    AppResources.MedicalLeave_SickLeave_Within_3_Hours_Confirm, () => SendMedicalLeave(true),
                    AppResources.MedicalLeave_SickLeave_Within_3_Hours_Cancel,
                    () => SendMedicalLeave(),
                    false);
            }
            else
            {
                await SendMedicalLeave();
            }
        }


        /// <summary>
        /// IsBusy goes true before the first await and is reset on every exit path: no connection,
        /// invalid form, failed call and success.
        /// </summary>
        private async Task SendMedicalLeave(bool sendHandover = false)
        {
            WelsaLin.CrossCutting.ComponentModel.OperationResult<bool> res = null;

            IsBusy = true;

            if (!await CheckConnection())
            {
                IsBusy = false;
                return;
            }

            // Validation runs after the connection check, so an offline user gets no field errors.
            if (!Model.Validate())
            {
                IsBusy = false;
                ShowSnackError(AppResources.CabinAnnualRouteCheck_Check_Red_Fields);
                return;
            }

            // The handover flag reaches only the create entity; discharge passes false explicitly,
            // and update uses the ToEntity overload without it.
            switch (Action)
            {
                case MadicalLeaveAction.SendMedicalLeave:
                    // The request event is logged before the service call, so it is recorded even
                    // when the call then fails.
                    FirebaseAnalyticsService.TrackNotifySuccessEvent(sendHandover ? "medical_leaves_send_create_handover_request" : "medical_leaves_send_create_request");
                    res = await _sendMedicalLeave.ExecuteAsync(Model.ToEntity(User, sendHandover));
                    break;
                case MadicalLeaveAction.UpdateMedicalLeave:
                    res = await _updateMedicalLeave.ExecuteAsync(Model.ToEntity(User));
                    break;
                case MadicalLeaveAction.DischargeMedicalLeave:
                    res = await _dischargeMedicalLeave.ExecuteAsync(Model.ToEntity(User, false));
                    break;
            }

            // A failed create shows its own message, while update and discharge show the generic
            // error; each case logs an error event carrying the service errors.
            if (!res.IsSuccess)
            {
                switch (Action)
                {
                    case MadicalLeaveAction.SendMedicalLeave:
                        ShowSnackError(AppResources.MedicalLeave_Sick_Leave_Create_Failed);
                        FirebaseAnalyticsService.TrackNotifyErrorEvent(sendHandover ? "medical_leaves_send_create_handover" : "medical_leaves_send_create", res.Errors);
                        break;
                    case MadicalLeaveAction.UpdateMedicalLeave:
                        ShowGenericError(false);
                        FirebaseAnalyticsService.TrackNotifyErrorEvent("medical_leaves_send_modify", res.Errors);
                        break;
                    case MadicalLeaveAction.DischargeMedicalLeave:
                        ShowGenericError(false);
                        FirebaseAnalyticsService.TrackNotifyErrorEvent("medical_leaves_send_discharge", res.Errors);
                        break;
                }

                IsBusy = false;
                return;
            }

            // Each success event carries the same name as the matching failure event, and the
            // create one adds the handover suffix when a handover was requested.
            switch (Action)
            {
                case MadicalLeaveAction.SendMedicalLeave:
                    FirebaseAnalyticsService.TrackNotifySuccessEvent(sendHandover ? "medical_leaves_send_create_handover" : "medical_leaves_send_create");
                    ShowSnackSuccess(sendHandover ? AppResources.MedicalLeave_SickLeave_Within_3_Hours_Success : AppResources.MedicalLeave_Sick_Leave_Registered_Successfully);
                    break;
                case MadicalLeaveAction.UpdateMedicalLeave:
                    FirebaseAnalyticsService.TrackNotifySuccessEvent("medical_leaves_send_modify");
                    ShowSnackSuccess(AppResources.MedicalLeave_Sick_Leave_Extension_Registered_Successfully);
                    break;
                case MadicalLeaveAction.DischargeMedicalLeave:
                    FirebaseAnalyticsService.TrackNotifySuccessEvent("medical_leaves_send_discharge");
                    ShowSnackSuccess(AppResources.MedicalLeave_Discharge_Registered_Successfully);
                    break;
            }
            
            // Closing with true makes MedicalManagementViewModel reload its configuration; IsBusy
            // is cleared only after the close completes.
            await NavigationService.Close(this, true);
            IsBusy = false;
        }
    }
}
