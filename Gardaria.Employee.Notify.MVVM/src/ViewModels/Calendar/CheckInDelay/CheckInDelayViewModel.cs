/*
 * Drives a modal where a crew member reports a check-in delay or an absence, and returns the
 * outcome to the caller as an OperationResult<KnownCheckInContext>. Confirm checks the network,
 * checks that one of the two types is chosen and checks that the form validates.
 * SendDelayRequestAsync then turns the form into a handover entity from the logged-in user's crew
 * data and sends it with a Delay or Absence category. Every exit closes the modal with a result:
 * Cancel on dismissal, Error with the service errors on failure, or Delay or Absence on success.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System.Threading.Tasks;
using Gardaria.Employee.MVVM.ViewModels.Base.New;
using Gardaria.Employee.Notify.MVVM.Models.CheckInDelay;
using Gardaria.Employee.Notify.Resources;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.Handover.Enum;
using WelsaLin.UseCases.Handover;
using CheckInDelayModel = Gardaria.Employee.Notify.MVVM.Models.CheckInDelay.CheckInDelay;

namespace Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.CheckInDelay
{
    public class CheckInDelayViewModel : BaseViewModel, IMvxViewModelResult<OperationResult<KnownCheckInContext>>
    {
        CheckInDelayModel _checkInDelay;
        private readonly SendHandoverWithCategory _sendHandoverWithCategory;

        /// <summary>
        /// Delay del checkin
        /// </summary>
        public CheckInDelayModel CheckInDelay
        {
            get => _checkInDelay;
            set => SetProperty(ref _checkInDelay, value);
        }

        /// <summary>
        /// Referencia a tarea de navegacion
        /// </summary>
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }


        /// <summary>
        /// VM inicial
        /// </summary>
        public CheckInDelayViewModel(SendHandoverWithCategory sendHandoverWithCategory)
        {
            _sendHandoverWithCategory = sendHandoverWithCategory;
            // Starts with an empty form so the bound fields and Confirm always have a model to
            // work on.
            CheckInDelay = new CheckInDelayModel();
            // This is the message shown while SendDelayRequestAsync keeps IsBusy set.
            BusyText = AppResources.Loading_Wait_Moment;
        }

        /// <summary>
        /// Cerrar la modal
        /// </summary>
        public IMvxCommand CancelCommand => new MvxCommand(Cancel);

        /// <summary>
        /// Confirmar check in y delay
        /// </summary>
        public IMvxAsyncCommand ConfirmCommand => new MvxAsyncCommand(Confirm);

        /// <summary>
        /// Cerrar modal
        /// </summary>
        private async void Cancel()
        {
            // Dismissal is reported as a successful result with the Cancel context. The caller
            // tells it apart from a send failure by the context, not by an error.
            await NavigationService.Close(this, OperationResult<KnownCheckInContext>.Success(KnownCheckInContext.Cancel));
        }

        private async Task Confirm()
        {

            var isNetworkAvailable = await CheckConnection(false);
            if (!isNetworkAvailable)
            {
                ShowSnackError(AppResources.Calendar_Finish_CheckIn_Absence_Or_Delay_No_Internet);
                return;
            }

            // Validation runs here, but its result is checked only after the type check. A missing
            // delay or absence choice is therefore reported ahead of invalid fields.
            var res = CheckInDelay.Validate();

            if (!CheckInDelay.IsAbsenceSelected && !CheckInDelay.IsDelaySelected)
            {
                ShowSnackError(AppResources.CheckIn_Delay_Type_Selected);
                return;
            }

            if (!res)
            {
                ShowSnackError(AppResources.Calendar_Review_Fields);
                return;
            }

            await SendDelayRequestAsync();
        }

        /// <summary>
        /// Enviar la solicitud de delay
        /// </summary>
        /// <returns></returns>
        private async Task SendDelayRequestAsync()
        {
            IsBusy = true;

            ///Construir el payload y la categoria
            var handoverEntity = CheckInDelay.ToHandoverEntity(User.CrewData.CrewId, User.CrewData.Check, User.CrewData.Rank, User.CrewData.Base);
            // Anything that is not a delay is sent as an absence, because Confirm has already
            // rejected the case where neither is selected.
            var category = _checkInDelay.IsDelaySelected ? Category.Delay : Category.Absence;

            ///Llamar logica de negocio
            var requestResult = await _sendHandoverWithCategory.ExecuteAsync(handoverEntity, category);
            // One send uses the same analytics name for its error and success events: "late" for a
            // delay and "no_show" for an absence.
            var eventName = CheckInDelay.IsDelaySelected ? "send_checkin_delay_late" : "send_checkin_delay_no_show";

            ///Manejo errores
            if (!requestResult.IsSuccess)
            {
                FirebaseAnalyticsService.TrackNotifyErrorEvent(eventName, requestResult.Errors);
                // Busy is cleared here before closing because the return below skips the reset at
                // the end of the method.
                IsBusy = false;
                await NavigationService.Close(this, OperationResult<KnownCheckInContext>.Error(requestResult.Errors));
                return;
            }

            FirebaseAnalyticsService.TrackNotifySuccessEvent(eventName);

            ///Caso exito
            if (CheckInDelay.IsDelaySelected)
            {
                // The success context mirrors the category chosen above, so the caller learns
                // which kind of report was sent.
                await NavigationService.Close(this, OperationResult<KnownCheckInContext>.Success(KnownCheckInContext.Delay));
            }
            else
            {
                await NavigationService.Close(this, OperationResult<KnownCheckInContext>.Success(KnownCheckInContext.Absence));
            }

            IsBusy = false;
        }

    }
}
