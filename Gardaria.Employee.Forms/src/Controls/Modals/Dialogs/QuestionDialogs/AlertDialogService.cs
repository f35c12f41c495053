/*
 * Builds each alert and question dialog from its parameters, wires the buttons and pushes the
 * dialog as a popup through Show. Button commands come from CloseThen, which first pops the top
 * popup and then runs the caller's action, so the action runs after the dialog has been popped.
 * ShowButtonsConfirmation also tracks which frame is picked. The loading dialog is a single
 * instance that ShowLoadingDialog and CloseLoadingDialog share through _loadingDialog.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.Forms.Controls.Modals.Dialogs.Alerts;
using Gardaria.Employee.Forms.Dialogs;
using Gardaria.Employee.Resources;
using Gardaria.Employee.Services.IModels;
using Gardaria.Employee.Services.IServices;
using MvvmCross.Commands;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Modals.Dialogs.QuestionDialogs
{
    /// <summary>
    /// The app's alert and question dialogs, shown as popups: each button closes its dialog and
    /// then runs its action. A failure to show a dialog is logged, never thrown to the caller.
    /// Each area derives its own service (Notify, Staff) to add its dialogs.
    /// </summary>
    public class AlertDialogService : IAlertDialogService
    {
        private readonly ILoggerService _loggerService;
        /// <summary>
        /// The loading dialog this service is currently showing, or null; this instance holds at
        /// most one at a time.
        /// </summary>
        private LoadingDialog _loadingDialog;

        public AlertDialogService(ILoggerService loggerService)
        {
            _loggerService = loggerService;
        }

        public Task ShowAlert(string message)
        {
            // No title, the accept text on the button, and no close action.
            return ShowAlert(string.Empty, message, AppResources.Dialog_AcceptButton, null);
        }

        /// <summary>
        /// A null buttonText falls back to the accept text. The button command closes the alert
        /// before closeAction runs.
        /// </summary>
        public Task ShowAlert(string title, string message, string buttonText, Action closeAction, bool isBackButtonDisabled = false, TextAlignment horizontalMessageAligment = TextAlignment.Center)
        {
            var alert = new TitleAlert
            {
                Title = title,
                Description = message,
                ButtonText = buttonText ?? AppResources.Dialog_AcceptButton,
                IsBackButtonDisabled = isBackButtonDisabled,
                HorizontalMessageAligment = horizontalMessageAligment
            };
            alert.ButtonCommand = CloseThen(closeAction);
            return Show(alert);
        }

        public async Task ShowAlert(Exception ex)
        {
            // A null exception is ignored: nothing is logged or shown.
            if (ex == null)
            {
                return;
            }

            // The exception is logged first, and then its message is shown in a plain alert. If
            // SaveException throws, the alert is not shown.
            await _loggerService.SaveException(ex);
            await ShowAlert(ex.Message);
        }

        public Task ShowLottieAlert(string image, string title, string message, string buttonText, Action closeAction)
        {
            var alert = new LottieAlert
            {
                ImageName = image,
                Title = title,
                Description = message,
                ButtonText = buttonText ?? AppResources.Dialog_AcceptButton
            };
            alert.ButtonCommand = CloseThen(closeAction);
            return Show(alert);
        }

        public Task ShowImageAlert(string message, Action action = null)
        {
            return ShowImageAlert(message, AppResources.Dialog_AcceptButton, action);
        }

        public Task ShowImageAlert(string message, string buttonText, Action action = null)
        {
            var alert = new ImageAlert
            {
                Description = message,
                ButtonText = buttonText ?? AppResources.Dialog_AcceptButton
            };
            alert.ButtonCommand = CloseThen(action);
            return Show(alert);
        }

        public Task ShowConfirmation(string title, string message, string leftButtonText, Action leftButtonAction, string rightButtonText, Action rightButtonAction, bool blockMultiple = false)
        {
            // With blockMultiple set, any popup already open, even an unrelated one, makes this
            // return at once without showing anything or running either action.
            if (blockMultiple && PopupNavigation.Instance.PopupStack.Any())
            {
                return Task.CompletedTask;
            }

            var dialog = new TitleQuestionDialog
            {
                Title = title,
                Description = message,
                ButtonLeftText = leftButtonText,
                ButtonRightText = rightButtonText
            };
            dialog.ButtonLeftCommand = CloseThen(leftButtonAction);
            dialog.ButtonRightCommand = CloseThen(rightButtonAction);
            return Show(dialog);
        }

        public Task ShowConfirmationImage(string title, string message, string leftButtonText, Action leftButtonAction, string rightButtonText, Action rightButtonAction, bool blockMultiple = false, TextAlignment horizontalMessageAligment = TextAlignment.Center)
        {
            if (blockMultiple && PopupNavigation.Instance.PopupStack.Any())
            {
                return Task.CompletedTask;
            }

            var dialog = new ImageAlertQuestionDialog
            {
                Title = title,
                Description = message,
                HorizontalMessageAligment = horizontalMessageAligment,
                ButtonLeftText = leftButtonText,
                ButtonRightText = rightButtonText
            };
            dialog.ButtonLeftCommand = CloseThen(leftButtonAction);
            dialog.ButtonRightCommand = CloseThen(rightButtonAction);
            return Show(dialog);
        }

        /// <summary>
        /// A choice among the frames' buttons: tapping one marks it (and only it) selected; the
        /// right button runs the selected frame's action, or, with no right button, a tap runs
        /// it at once. The left button only closes (then runs onCancelAction).
        /// </summary>
        public Task ShowButtonsConfirmation(IButtonsQuestionDialogParams dialogParams, string title, string leftButtonText = null, string rightButtonText = null, Action onCancelAction = null)
        {
            // Copied into a list so the click handlers and the right command mark and search the
            // same frame objects. Null params or null frames give a dialog with no choices.
            var frames = dialogParams?.Frames?.ToList() ?? new System.Collections.Generic.List<IButtonQuestionDialogFrame>();
            var dialog = new TitleQuestionDialog
            {
                Title = title,
                ButtonLeftText = leftButtonText ?? AppResources.Dialog_CancelButton,
                ButtonRightText = rightButtonText
            };

            var buttons = new StackLayout { Spacing = 10 };
            foreach (var frame in frames)
            {
                // Yellow marks the selected frame and grey the others, both at the start and after
                // each tap. A ButtonWidth of zero or less leaves the button's own sizing.
                var button = new Button
                {
                    Text = frame.Text,
                    AutomationId = frame.AutomationId,
                    BackgroundColor = frame.IsSelected ? Color.FromHex("#ffcc00") : Color.FromHex("#f4f4f4"),
                    TextColor = Color.FromHex("#333333")
                };
                if (frame.ButtonWidth > 0)
                {
                    button.WidthRequest = frame.ButtonWidth;
                }

                button.Clicked += async (sender, e) =>
                {
                    // Selection is by reference, so exactly one frame is selected after a tap even
                    // if some frames compare equal.
                    foreach (var other in frames)
                    {
                        other.IsSelected = ReferenceEquals(other, frame);
                    }

                    foreach (var child in buttons.Children.OfType<Button>())
                    {
                        child.BackgroundColor = child == button ? Color.FromHex("#ffcc00") : Color.FromHex("#f4f4f4");
                    }

                    // With no right button text, the tap is the choice: the dialog closes and the
                    // frame's action runs. With a right button, the tap only marks the frame and
                    // waits for that button.
                    if (string.IsNullOrEmpty(rightButtonText))
                    {
                        await PopupNavigation.Instance.PopAsync();
                        await RunAsync(frame.Action);
                    }
                };
                buttons.Children.Add(button);
            }

            dialog.Body = buttons;
            dialog.ButtonLeftCommand = CloseThen(onCancelAction);
            dialog.ButtonRightCommand = new MvxAsyncCommand(async () =>
            {
                // Read before closing. Example: with frames A and B, tapping B and then the right
                // button selects B, closes the popup and runs B's Action. With nothing selected,
                // the button just closes the dialog.
                var selected = frames.FirstOrDefault(f => f.IsSelected);
                await PopupNavigation.Instance.PopAsync();
                if (selected != null)
                {
                    await RunAsync(selected.Action);
                }
            });
            return Show(dialog);
        }

        public async Task ShowLoadingDialog(string message)
        {
            // A second call while one is shown only replaces the message, instead of stacking
            // another loading popup.
            if (_loadingDialog != null)
            {
                _loadingDialog.Message = message;
                return;
            }

            // The field is set before the push is awaited, so a call made while the push is still
            // running finds it and updates the message.
            _loadingDialog = new LoadingDialog(message);
            await Show(_loadingDialog);
        }

        public async Task CloseLoadingDialog()
        {
            // The field is cleared first, so the next ShowLoadingDialog builds a new dialog even
            // if closing this one fails.
            var dialog = _loadingDialog;
            _loadingDialog = null;
            // If the dialog is no longer on the popup stack, nothing is popped.
            if (dialog != null && PopupNavigation.Instance.PopupStack.Contains(dialog))
            {
                try
                {
                    // Popups opened over the loading dialog close with it.
                    while (PopupNavigation.Instance.PopupStack.Contains(dialog))
                    {
                        await PopupNavigation.Instance.PopAsync();
                    }
                }
                catch (Exception ex)
                {
                    // A failure while popping is logged and ends the loop, and any popups still on
                    // the stack stay open.
                    await _loggerService.SaveException(ex);
                }
            }
        }

        public Task ShowMoreAlert(string message, string seeMoreMessage)
        {
            var dialog = new ShowMoreDialog
            {
                Description = message,
                SeeMore = seeMoreMessage,
                SeeMoreButtonText = AppResources.Employee_Portal_See_All_News,
                ButtonText = AppResources.Dialog_AcceptButton
            };
            // This Command only reveals the longer text; the dialog stays open until its main
            // button is tapped.
            dialog.SeeMoreButtonCommand = new Command(() => dialog.IsSeeMoreTextVisible = true);
            // No action is given, so the button only closes the dialog.
            dialog.ButtonCommand = CloseThen(null);
            return Show(dialog);
        }

        public Task ShowTextFieldConfirmation(ITextFieldDialogParams dialogParams, string title, string leftButtonText, Action leftButtonAction, string rightButtonText, Action rightButtonAction)
        {
            // The params object is the binding context, so the dialog's own bindings read from it
            // and write to it.
            var dialog = new TextFieldQuestionDialog
            {
                BindingContext = dialogParams,
                Title = title,
                ButtonLeftText = leftButtonText,
                ButtonRightText = rightButtonText
            };
            dialog.ButtonLeftCommand = CloseThen(leftButtonAction);
            dialog.ButtonRightCommand = CloseThen(rightButtonAction);
            return Show(dialog);
        }

        public Task ShowEditorQuestionDialogConfirmation(IEditorQuestionDialogParams dialogParams, string title, string leftButtonText, Action leftButtonAction, string rightButtonText, Action rightButtonAction)
        {
            var editor = new Editor { HeightRequest = 120, AutoSize = EditorAutoSizeOption.TextChanges };
            // Two-way, so text typed in the editor is written to Comments on the params object the
            // caller passed in, where either action can read it.
            editor.SetBinding(Editor.TextProperty, nameof(IEditorQuestionDialogParams.Comments), BindingMode.TwoWay);
            editor.SetBinding(Editor.PlaceholderProperty, nameof(IEditorQuestionDialogParams.Placeholder));

            var dialog = new TitleQuestionDialog
            {
                BindingContext = dialogParams,
                Title = title,
                Body = editor,
                ButtonLeftText = leftButtonText,
                ButtonRightText = rightButtonText
            };
            dialog.ButtonLeftCommand = CloseThen(leftButtonAction);
            dialog.ButtonRightCommand = CloseThen(rightButtonAction);
            return Show(dialog);
        }

        /// <summary>
        /// Pushes the popup; a failure is logged.
        /// </summary>
        protected async Task Show(PopupPage page)
        {
            try
            {
                // Errors from pushing are logged and swallowed, so the returned task completes
                // normally and the caller cannot tell that the popup never appeared.
                await PopupNavigation.Instance.PushAsync(page);
            }
            catch (Exception ex)
            {
                await _loggerService.SaveException(ex);
            }
        }

        /// <summary>
        /// A command that closes the top popup, then runs <paramref name="action"/>.
        /// </summary>
        protected static MvxAsyncCommand CloseThen(Action action)
        {
            // Pops whatever is on top, which is the dialog only while nothing has been opened over
            // it. With an empty stack it skips the pop and still runs the action.
            return new MvxAsyncCommand(async () =>
            {
                if (PopupNavigation.Instance.PopupStack.Any())
                {
                    await PopupNavigation.Instance.PopAsync();
                }

                action?.Invoke();
            });
        }

        private static async Task RunAsync(MvxAsyncCommand command)
        {
            // A null command, or one whose CanExecute is false, is skipped without error.
            if (command != null && command.CanExecute())
            {
                await command.ExecuteAsync();
            }
        }
    }
}
