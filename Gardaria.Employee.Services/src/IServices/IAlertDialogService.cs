/*
 * Declares the app's awaitable dialogs: plain, exception, image and Lottie alerts, two-button
 * confirmations, a button-list confirmation, text and editor input dialogs, a see-more alert, and
 * a loading dialog. Every method returns a plain Task, so button choices reach the caller only
 * through the Action callbacks passed in. The input dialogs take parameter objects with settable
 * text properties.
 */
using System;
using System.Threading.Tasks;
using Gardaria.Employee.Services.IModels;
using Xamarin.Forms;

namespace Gardaria.Employee.Services.IServices
{
    public interface IAlertDialogService
    {
        Task ShowAlert(string message);
        Task ShowAlert(string title, string message, string buttonText, Action closeAction, bool isBackButtonDisabled = false, TextAlignment horizontalMessageAligment = TextAlignment.Center);
        Task ShowAlert(Exception ex);
        Task ShowLottieAlert(string image, string title, string message, string buttonText, Action closeAction);
        Task ShowImageAlert(string message, Action action = null);
        Task ShowImageAlert(string message, string buttonText, Action action = null);
        /// <summary>
        /// The left and right Action parameters pair with the left and right button texts.
        /// blockMultiple defaults to false.
        /// </summary>
        Task ShowConfirmation(string title, string message, string leftButtonText, Action leftButtonAction, string rightButtonText, Action rightButtonAction, bool blockMultiple = false);
        Task ShowConfirmationImage(string title, string message, string leftButtonText, Action leftButtonAction, string rightButtonText, Action rightButtonAction, bool blockMultiple = false, TextAlignment horizontalMessageAligment = TextAlignment.Center);
        Task ShowButtonsConfirmation(IButtonsQuestionDialogParams dialogParams, string title, string leftButtonText = null, string rightButtonText = null, System.Action onCancelAction = null);
        /// <summary>
        /// Opening and closing the loading dialog are separate calls, so each ShowLoadingDialog
        /// needs a matching CloseLoadingDialog.
        /// </summary>
        Task ShowLoadingDialog(string message);
        Task CloseLoadingDialog();
        Task ShowMoreAlert(string message, string seeMoreMessage);
        Task ShowTextFieldConfirmation(ITextFieldDialogParams dialogParams, string title, string leftButtonText, Action leftButtonAction, string rightButtonText, Action rightButtonAction);
        Task ShowEditorQuestionDialogConfirmation(IEditorQuestionDialogParams dialogParams, string title, string leftButtonText, Action leftButtonAction, string rightButtonText, Action rightButtonAction);
      
    }
}
