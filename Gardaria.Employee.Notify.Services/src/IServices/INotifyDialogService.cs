using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Notify.Entities.DataModel.Scheduler.Base;
using Gardaria.Employee.Services.IServices;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Services.IServices
{
    /// <summary>
    /// The app dialogs plus the crew area's own: the day's activities sheet, option sheets, the
    /// image, HTML and help popups, the report question dialogs and the date range selector. The
    /// popups return once shown; results come back through the actions passed in.
    /// </summary>
    public interface INotifyDialogService : IAlertDialogService
    {
        /// <summary>
        /// The activities of one day (the binding context); tapping one calls navigateToEvent.
        /// </summary>
        Task ShowActionSheet(object bindingContext, bool hasErrors, Action<Activity> navigateToEvent);

        /// <summary>
        /// A sheet of option sections (text, check or radio fields); OK calls affirmativeAction with
        /// the chosen values.
        /// </summary>
        Task ShowActionSheet(string title, IEnumerable<object> sections, Action<string> affirmativeAction, Action<object, EventArgs> negativeAction = null, string cancelButton = null, string okButton = null);

        /// <summary>
        /// An alert with a title image; closeAction runs when it is closed.
        /// </summary>
        Task ShowTitleImageAlert(string title, string message, string buttonText, Action closeAction = null, TextAlignment horizontalMessageAligment = TextAlignment.Center);

        Task ShowImageDialog(string imagePath);

        /// <summary>
        /// The sub-report popup built from the given controls description.
        /// </summary>
        Task ShowGenericSubReportPopView(string controls);

        /// <summary>
        /// One button per text; each runs the action at the same position.
        /// </summary>
        Task ShowButtonsDialog(ICollection<string> texts, ICollection<Action> actions, ICollection<string> colors, ICollection<string> textColors, string title = null);

        /// <summary>
        /// The help popup of the SPH flight information.
        /// </summary>
        Task SphDialog();

        Task ShowSimReportDialog(object simQuestion, string title, string leftButtonText, Action leftButtonAction, string rightButtonText, Action rightButtonAction);

        Task ShowLineCheckReportDialog(object simQuestion, string title, string leftButtonText, Action leftButtonAction, string rightButtonText, Action rightButtonAction);

        Task ShowHtmlDialog(string html);

        /// <summary>
        /// The dialog closes on the right button only when rightButtonAction returns true.
        /// </summary>
        Task ShowDateRangeSelectorDialog(object dateRange, Action leftButtonAction, Func<Task<bool>> rightButtonAction);
    }
}
