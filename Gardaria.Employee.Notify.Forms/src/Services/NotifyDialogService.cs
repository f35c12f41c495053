/*
 * Builds popup pages for notification screens and shows them through the shared PopupNavigation
 * stack. Most methods wrap the work in try/catch and pass any exception to the logger's
 * SaveException, so callers see a finished task rather than a fault; ShowButtonsDialog, SphDialog
 * and ShowHtmlDialog have no such guard. Button commands close the top popup with PopAsync and run
 * the caller's callback, some before and some after the pop. ShowButtonsDialog keeps its actions
 * in a field that the buttons read only when tapped.
 */
namespace Gardaria.Employee.Notify.Forms.Services
{
    using global::MvvmCross;
    using global::MvvmCross.Commands;
    using Rg.Plugins.Popup.Services;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Gardaria.Employee.Forms.Controls.Modals.Dialogs.Alerts;
    using Gardaria.Employee.Forms.Controls.Modals.Dialogs.Alerts.Base;
    using Gardaria.Employee.Forms.Controls.Modals.Dialogs.QuestionDialogs;
    using Gardaria.Employee.Forms.Controls.Modals.Dialogs.QuestionDialogs.Base;
    using Gardaria.Employee.Forms.Services;
    using Gardaria.Employee.MVVM.Models;
    using Gardaria.Employee.Notify.Entities.DataModel.Scheduler.Base;
    using Gardaria.Employee.Notify.Forms.Controls.Dialogs;
    using Gardaria.Employee.Notify.MVVM.Models.Common;
    using Gardaria.Employee.Notify.MVVM.Models.SimulatorModels;
    using Gardaria.Employee.Notify.Resources;
    using Gardaria.Employee.Notify.Services.IServices;
    using Gardaria.Employee.Services.IServices;
    using Gardaria.Employee.Services.Models;
    using WelsaLin.CrossCutting;
    using Xamarin.Forms;

    /// <summary>
    /// Takes the logger once and hands the same instance to the base AlertDialogService as well as
    /// keeping it here for the catch blocks below.
    /// </summary>
    public class NotifyDialogService : AlertDialogService, INotifyDialogService
    {
        private readonly ILoggerService _logger;
        /// <summary>
        /// Holds the actions from the most recent ShowButtonsDialog call. Buttons look their action
        /// up here when tapped, so buttons from an earlier call that are still on screen use the
        /// actions of the latest call.
        /// </summary>
        private ICollection<Action> actionsCopy;
        public NotifyDialogService(ILoggerService logger)
            : base(logger)
        {
            this._logger = logger;
        }

        /// <summary>
        /// Shows the day view of activities; NavigateToEvent goes to the dialog's constructor, and
        /// the dialog decides when to call it.
        /// </summary>
        public async Task ShowActionSheet(object bindingContext, bool hasErrors, Action<Activity> NavigateToEvent)        
        {
            try
            {
                var page = new ActivityDayDialog(NavigateToEvent);
                page.BindingContext = bindingContext;
                page.HasErrors = hasErrors;

                // If the push fails, the catch logs the error and the returned task still
                // completes without a fault.
                await PopupNavigation.Instance.PushAsync(page);
            }
            catch (Exception ex)
            {
                await this._logger.SaveException(ex);
            }
        }

        /// <summary>
        /// The argument checks throw inside the try, so a bad title, null or empty sections, or a
        /// missing affirmativeAction is logged by this method's own catch rather than reaching the
        /// caller, and no popup appears.
        /// </summary>
        public async Task ShowActionSheet(string title, IEnumerable<object> sections, Action<string> affirmativeAction, Action<object, EventArgs> negativeAction = null, string cancelButton = null, string okButton = null)
        {
            try
            {
                if (string.IsNullOrEmpty(title))
                {
                    throw new ArgumentNullException(nameof(title), "Title should be informed");
                }

                if (sections == null)
                {
                    throw new ArgumentNullException(nameof(sections), "Sections should be informed");
                }

                // Any enumerates the sequence once before the dialog receives it, so a sequence
                // that can be read only once arrives at the dialog already consumed.
                if (!sections.Any())
                {
                    throw new ArgumentException("Sections cannot be empty", nameof(sections));
                }

                if (affirmativeAction == null)
                {
                    throw new ArgumentNullException(nameof(affirmativeAction), "Action for affirmative button should be infromed");
                }

                // The sequence object itself must implement IEnumerable<PopUpSections>; a general
                // object list holding such items makes this cast throw InvalidCastException, which
                // is logged.
                IEnumerable<PopUpSections> sectionsCollection = (IEnumerable<PopUpSections>)sections;

                var page = new DynamicDialog(title, sectionsCollection, affirmativeAction, negativeAction, cancelButton, okButton);

                await PopupNavigation.Instance.PushAsync(page);
            }
            catch (Exception ex)
            {
                await this._logger.SaveException(ex);
            }
        }

        /// <summary>
        /// The dialog hands two strings to affirmativeAction; their meaning is set by EmailDialog.
        /// </summary>
        public async Task ShowAlertEmail(string title, string cancelButton, string okButton, Action<string, string> affirmativeAction, Action<object, EventArgs> negativeAction = null)
        {
            try
            {
                var page = new EmailDialog(title, cancelButton, okButton, affirmativeAction, negativeAction);

                await PopupNavigation.Instance.PushAsync(page);
            }
            catch (Exception ex)
            {
                await this._logger.SaveException(ex);
            }
        }

        /// <summary>
        /// The catch only covers building the page. The push is queued to the main thread, so this
        /// method returns before the popup is shown, and an error in the push does not reach this
        /// catch.
        /// </summary>
        public async Task ShowTitleImageAlert(string title, string message, string buttonText, Action closeAction, TextAlignment HorizontalMessageAligment = TextAlignment.Center)
        {
            try
            {
                var page = new ImageTitleAlert()
                {
                    Title = title,
                    Description = message,
                    ButtonCommand = new MvxCommand(() =>
                    {
                        // closeAction runs first, and only then is the pop queued, so the callback
                        // runs while the alert is still the top popup.
                        closeAction?.Invoke();

                        Device.BeginInvokeOnMainThread(async () => await PopupNavigation.Instance.PopAsync());
                    }),
                    ButtonText = buttonText,
                    HorizontalMessageAligment = HorizontalMessageAligment

                };


                Device.BeginInvokeOnMainThread(async () => await PopupNavigation.Instance.PushAsync(page));
            }
            catch (Exception ex)
            {
                await this._logger.SaveException(ex);
            }
        }

        /// <summary>
        /// Pushes a dialog that shows the image at imagePath; errors are logged.
        /// </summary>
        public async Task ShowImageDialog(string imagePath)
        {
            try
            {
                var page = new ImageDialog(imagePath);

                await PopupNavigation.Instance.PushAsync(page);
            }
            catch (Exception ex)
            {
                await this._logger.SaveException(ex);
            }
        }

        /// <summary>
        /// The controls string goes unchanged to GenericSubReportDialog, which decides how to read
        /// it.
        /// </summary>
        public async Task ShowGenericSubReportPopView(string controls)
        {
            try
            {
                var page = new GenericSubReportDialog(controls);

                await PopupNavigation.Instance.PushAsync(page);
            }
            catch (Exception ex)
            {
                await this._logger.SaveException(ex);
            }
        }

        /// <summary>
        /// The number of buttons comes from texts alone. A colors or textColors list that is too
        /// short gives null for the missing entries. There is no try/catch here, so any exception
        /// reaches the caller.
        /// </summary>
        public async Task ShowButtonsDialog(ICollection<string> texts, ICollection<Action> actions, ICollection<string> colors, ICollection<string> textColors, string title = null)
        {
            int numberOfButtons = texts.Count;
            this.actionsCopy = actions;

            ICollection<Element> buttons = new List<Element>();

            for (int i = 0; i < numberOfButtons; i++)
            {
                // A for loop has one shared i, so each lambda needs its own copy. Without it,
                // every button would read i after the loop ended, for example 3 with three texts,
                // and ElementAt(3) would throw.
                int index = i;

                var button = new Button
                {
                    Text = texts.ElementAtOrDefault(i),
                    BackgroundColor = Color.FromHex(colors.ElementAtOrDefault(i)),
                    Command = new MvxCommand(async () =>
                    {
                        // The modal closes before the action runs. ElementAt throws if actions has
                        // fewer entries than texts, and a null entry is skipped by the
                        // null-conditional call.
                        await PopupNavigation.Instance.PopAsync();
                        this.actionsCopy.ElementAt(index)?.Invoke();
                    }),
                    TextColor = Color.FromHex(textColors.ElementAtOrDefault(i)),
                    HeightRequest = 43,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    FontAttributes = FontAttributes.Bold
                };

                buttons.Add(button);
            }

            // The modal gets ready-made Button elements as its items, not data to template.
            var buttonsModal = new ButtonsModal
            {
                ItemsSource = buttons,
                Title = title
            };

            await PopupNavigation.Instance.PushAsync(buttonsModal);
        }

        /// <summary>
        /// Shows a fixed popup whose only button, labelled Ok, closes it. Errors reach the caller.
        /// </summary>
        public async Task SphDialog()
        {
            var page = new SphDialog
            {
                ButtonText = "Ok",
                ButtonCommand = new MvxCommand(async () => await PopupNavigation.Instance.PopAsync())
            };

            await PopupNavigation.Instance.PushAsync(page);
        }

        /// <summary>
        /// The runtime type of simQuestion picks the page: a SimulatorReportQuestionModel gets
        /// SimulatorReportDialog, and any other object gets SimReportDialog. Both are set up
        /// through the shared TitleQuestionDialog members.
        /// </summary>
        public async Task ShowSimReportDialog(object simQuestion, string title, string leftButtonText, Action leftButtonAction, string rightButtonText, Action rightButtonAction)
        {
            try
            {
                TitleQuestionDialog page;

                if(simQuestion is SimulatorReportQuestionModel)
                {
                    page = new SimulatorReportDialog
                    {
                        BindingContext = simQuestion
                    };
                }
                else
                {
                    page = new SimReportDialog
                    {
                        BindingContext = simQuestion
                    };
                }
                
                page.Title = title;
                page.ButtonLeftText = leftButtonText;
                // The left action runs before the pop.
                page.ButtonLeftCommand = new MvxAsyncCommand(async () =>
                {
                    leftButtonAction?.Invoke();

                    await PopupNavigation.Instance.PopAsync();
                });
                page.ButtonRightText = rightButtonText;
                page.ButtonRightCommand = new MvxAsyncCommand(async () =>
                {
                    // Only a SimulatorReportQuestionModel is validated. If Validate returns false,
                    // a snack bar is shown and the command returns, so the popup stays open and
                    // rightButtonAction is not called.
                    if(simQuestion is SimulatorReportQuestionModel simulatorQuestion && !simulatorQuestion.Validate())
                    {
                        // The snack bar service is resolved from the MvvmCross container each time
                        // the button is tapped, not when the dialog is built.
                        var snackBarService = global::MvvmCross.Mvx.IoCProvider.Resolve<ISnackBarService>();
                        snackBarService.ShowSnack(AppResources.Reports_Validation_Error_Message_Selected_OnlyEnglish, null, null, null, Color.FromRgb(210, 70, 12), 12, 51, 20, 20, 20, TypeFaceStyleEnum.Bold, AnimationsEnum.None);
                        return;
                    }

                    rightButtonAction?.Invoke();

                    await PopupNavigation.Instance.PopAsync();
                });

                await PopupNavigation.Instance.PushAsync(page);
            }
            catch (Exception ex)
            {
                await this._logger.SaveException(ex);
            }
        }

        /// <summary>
        /// Works like ShowSimReportDialog but always uses LineCheckReportDialog and runs no
        /// validation. Each button runs its action and then pops.
        /// </summary>
        public async Task ShowLineCheckReportDialog(object simQuestion, string title, string leftButtonText, Action leftButtonAction, string rightButtonText, Action rightButtonAction)
        {
            try
            {
                var page = new LineCheckReportDialog
                {
                    BindingContext = simQuestion,
                    Title = title,
                    ButtonLeftText = leftButtonText,
                    ButtonLeftCommand = new MvxAsyncCommand(async () =>
                    {
                        leftButtonAction?.Invoke();

                        await PopupNavigation.Instance.PopAsync();
                    }),
                    ButtonRightText = rightButtonText,
                    ButtonRightCommand = new MvxAsyncCommand(async () =>
                    {
                        rightButtonAction?.Invoke();

                        await PopupNavigation.Instance.PopAsync();
                    })
                };

                await PopupNavigation.Instance.PushAsync(page);
            }
            catch (Exception ex)
            {
                await this._logger.SaveException(ex);
            }
        }

        public async Task ShowHtmlDialog(string html)
        {
            // A null or empty html string returns at once, and no popup is pushed.
            if (html.IsNullOrEmpty())
            {
                return;
            }

            var page = new HtmlDialog(html);
            page.ButtonText = "Ok";
            page.ButtonCommand = new MvxCommand(async () => await PopupNavigation.Instance.PopAsync());

            await PopupNavigation.Instance.PushAsync(page);
        }

        /// <summary>
        /// dateRange must be a DateRange; any other object makes the cast throw, and the error is
        /// logged with no dialog shown.
        /// </summary>
        public async Task ShowDateRangeSelectorDialog(object dateRange, Action leftButtonAction, Func<Task<bool>> rightButtonAction)
        {
            try
            {
                DateRange dateRangeVariable = (DateRange)dateRange;
                var page = new DateRangeSelectorDialog()
                {
                    BindingContext = dateRangeVariable,
                    Title = AppResources.Calendar,
                    Text = string.Format(AppResources.SchedulePdf_DateRangePicker_Text, dateRangeVariable.MinRangeAllowed.Value.Days + 1, dateRangeVariable.MaxRangeAllowed.Value.Days),
                    ButtonLeftText = AppResources.Cancel,
                    ButtonRightText = AppResources.Confirm,
                    ButtonLeftCommand = new MvxCommand(async () =>
                    {
                        // Unlike the report dialogs, this left button closes the popup first and
                        // then runs leftButtonAction.
                        await PopupNavigation.Instance.PopAsync();
                        leftButtonAction?.Invoke();
                    }),
                    ButtonRightCommand = new MvxCommand(async () =>
                    {
                        // The popup closes only when rightButtonAction returns true; false keeps
                        // the dialog open so the user can change the range. This action is called
                        // without a null check, so callers must supply it.
                        bool continueAfterCheck = await rightButtonAction();
                        if(continueAfterCheck)
                        {
                            await PopupNavigation.Instance.PopAsync();
                        }            
                    })
                };

                await PopupNavigation.Instance.PushAsync(page);
            }
            catch (Exception ex)
            {
                await this._logger.SaveException(ex);
            }
        }
    }
}
