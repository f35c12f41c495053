/*
 * Shows one report as a form, using the report in the shared Utils.ReportToDraw and the
 * Utils.ReportCustom customization for the report-specific rules. Sections and answers load
 * through the base form's hooks, and each answer is passed to the customization, which can change
 * the button state. On save, answers are stamped, date and time values are converted, the instance
 * is sent, and the page closes, reloads or returns to the root. Navigating to a previous or
 * current instance, a reset and a reload each open a new GenericReportViewModel, whose constructor
 * reads Utils.ReportToDraw again. The AfterClose subscription is removed either when this page
 * closes or when its view is destroyed.
 */
namespace Gardaria.Employee.Notify.MVVM.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;
    using MvvmCross;
    using MvvmCross.Commands;
    using MvvmCross.Logging;
    using MvvmCross.Navigation;
    using MvvmCross.Navigation.EventArguments;
    using MvvmCross.ViewModels;
    using Gardaria.Employee.Entities.DataModel;
    using Gardaria.Employee.MVVM.IViewModels;
    using Gardaria.Employee.MVVM.ViewModels;
    using Gardaria.Employee.Notify.BL.IManagement;
    using Gardaria.Employee.Notify.MVVM.Converters;
    using Gardaria.Employee.Notify.MVVM.IViewModels;
    using Gardaria.Employee.Notify.MVVM.Utils;
    using Gardaria.Employee.Notify.Resources;
    using Gardaria.Employee.Services.Extensions;

    /// <summary>
    /// A generic report
    /// </summary>
    /// <seealso cref="GenericFormViewModel" />
    /// <seealso cref="IGenericReportViewModel" />
    public class GenericReportViewModel : GenericFormViewModel, IGenericReportViewModel, IBaseReportCustomization
    {
        #region Members

        /// <summary>
        /// The report, instance, section and field services are taken from the MvvmCross IoC
        /// container in the constructor, not injected.
        /// </summary>
        private readonly IManagementReport _managementReport;
        private readonly IManagementReportInstance magementReportInstance;
        private readonly IManagementReportSection managementReportSection;
        private readonly IManagementReportField managementReportField;
        private string seeOldQualification;
        private string seeActualQualification;
        private bool rollBackBtn;
        private Lazy<IMvxAsyncCommand> cmdNavigateToActualInstance;
        private Lazy<IMvxAsyncCommand> cmdNavigateToOldInstance;

        #endregion Members

        #region "Constructors"

        /// <summary>
        /// Initializes a new instance of the <see cref="GenericReportViewModel"/> class.
        /// </summary>
        public GenericReportViewModel()
        {
            // The send button starts hidden. GetFormSections and ProcessResult later set it from
            // the customization's ShowButton.
            this.IsSendButtonVisible = false;
            this.magementReportInstance = Mvx.IoCProvider.Resolve<IManagementReportInstance>();
            this.managementReportSection = Mvx.IoCProvider.Resolve<IManagementReportSection>();
            this.managementReportField = Mvx.IoCProvider.Resolve<IManagementReportField>();
            this._managementReport = Mvx.IoCProvider.Resolve<IManagementReport>();
            // Removed again in NavigationService_AfterClose or ViewDestroy, so a closed page does
            // not keep receiving navigation events.
            this._navigationService.AfterClose += this.NavigationService_AfterClose;
            this.SeeActualQualification = this._translationService.Translate("SeeActualQualification");
            this.SeeOldQualification = this._translationService.Translate("SeeOldQualification");
            // The report comes from shared static state, so whatever Utils.ReportToDraw holds when
            // the page is created is the report drawn.
            this.Report = Utils.ReportToDraw;
            // The commands are built on first access through Lazy, so each property returns the
            // same command object every time.
            this.cmdNavigateToActualInstance = new Lazy<IMvxAsyncCommand>(() => new MvxAsyncCommand(this.NavigateToCurrent));
            this.cmdNavigateToOldInstance = new Lazy<IMvxAsyncCommand>(() => new MvxAsyncCommand(this.NavigateToPrevious));
        }

        #endregion "Constructors"

        #region "Properties"

        public string SeeOldQualification
        {
            get => this.seeOldQualification;
            set
            {
                this.SetProperty(ref this.seeOldQualification, value);
            }
        }

        public string SeeActualQualification
        {
            get => this.seeActualQualification;
            set
            {
                this.SetProperty(ref this.seeActualQualification, value);
            }
        }

        public bool RollBackBtn
        {
            get
            {
                return this.rollBackBtn;
            }

            set
            {
                // Unlike the string properties, this setter raises PropertyChanged on every
                // assignment, even when the value is unchanged.
                this.rollBackBtn = value;
                this.RaisePropertyChanged(() => this.RollBackBtn);
            }
        }

        public IMvxAsyncCommand CmdNavigateToActualInstance => this.cmdNavigateToActualInstance?.Value;

        public IMvxAsyncCommand CmdNavigateToOldInstance => this.cmdNavigateToOldInstance?.Value;

        #endregion "Properties"

        #region "Commands"

        /// <summary>
        /// Because this is async void, the result of IsApiNotifyVisible is stored and reported
        /// after the awaiting caller has already moved on.
        /// </summary>
        public override async void ConnectionChange()
        {
            this.IsConnected = await this._connectionService.IsApiNotifyVisible();
            this.OnConnectionStateChanged(this.IsConnected);
        }

        /// <summary>
        /// The view appeared method
        /// </summary>
        public override async void ViewAppeared()
        {
            // If the report was cleared when the page closed, it is read again from the shared
            // state. Base.ViewAppeared then runs only when a report exists; otherwise an
            // ArgumentNullException is thrown.
            if (this.Report == null)
            {
                this.Report = Utils.ReportToDraw;
                if (this.Report == null)
                {
                    throw new ArgumentNullException(nameof(this.Report));
                }
            }

            base.ViewAppeared();

            // The connection flag is refreshed after base setup. Because the method is async void,
            // the view may appear before the flag is updated.
            this.IsConnected = await this._connectionService.IsApiNotifyVisible();
        }

        /// <summary>
        /// Executes the close.
        /// </summary>
        /// <returns>A Task.</returns>
        public override async Task ExecuteClose()
        {
            // Closing the page goes back to the root page instead of to the previous page.
            await this._navigationService.PopToRootPage(this);
        }

        /// <summary>
        /// The report's data is kept while a selection page closes back onto it. Only the close of
        /// this page unsubscribes this handler and clears the sections and results.
        /// </summary>
        private void NavigationService_AfterClose(object sender, IMvxNavigateEventArgs e)
        {
            // Closes of other view models, such as a SelectionViewModel opened from this form, are
            // ignored, so the loaded sections and answers stay in place while the user returns to
            // the form.
            if (e.ViewModel.GetType() == typeof(SelectionViewModel) || !ReferenceEquals(e.ViewModel, this))
            {
                return;
            }

            this._navigationService.AfterClose -= this.NavigationService_AfterClose;

            // Clearing these values is why ViewAppeared and GetFormSections must load the report's
            // data again if this instance is shown later.
            this.Sections = null;
            this.FieldResults = null;
            this.ReportResults = null;
        }

        /// <summary>
        /// A pop to the root closes no view model, so the handler is also removed when the view goes.
        /// </summary>
        public override void ViewDestroy(bool viewFinishing = true)
        {
            // The handler is removed only when the view is finishing, because a view that is only
            // recreated still belongs to the same page.
            if (viewFinishing)
            {
                this._navigationService.AfterClose -= this.NavigationService_AfterClose;
            }

            base.ViewDestroy(viewFinishing);
        }

        /// <summary>
        /// Turns a date, or a time of day, into milliseconds since 1970-01-01 plus a sign and hhmm
        /// offset, then inserts the result into AppResources.WebApiDateFormat. For example, at a
        /// local offset of +02:00, midnight on 1970-01-02 gives "86400000-0200" before it is
        /// formatted.
        /// </summary>
        private string DateTimeToMiliseconds(string date, bool isOnlyTime)
        {
            var stringFormatted = string.Empty;
            DateTime epochStart = new DateTime(1970, 1, 1);
            if (isOnlyTime)
            {
                // A time value such as "08:30:00" is given the date 19700101 in front, so
                // "1970010108:30:00" is parsed and gives 30600000 ms.
                date = epochStart.ToString("yyyyMMdd") + date;
            }

            var parsedDate = date.ParseToDateTime(null, isOnlyTime);
            var dateInMiliSeconds = ((parsedDate.Ticks - epochStart.Ticks) / TimeSpan.TicksPerMillisecond).ToString();
            var current = TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow);
            // A negative offset gives "+" and any other gives "-". The TimeSpan "hhmm" format
            // writes only the digits, without a sign, so the sign has to be added here.
            if (current.Hours < 0)
            {
                stringFormatted = "+";
            }
            else
            {
                stringFormatted = "-";
            }

            stringFormatted += current.ToString("hhmm");
            var asJson = dateInMiliSeconds + stringFormatted;
            return string.Format(AppResources.WebApiDateFormat, asJson);
        }

        private async Task NavigateToPrevious()
        {
            // After the customization moves to the previous instance, Restart opens a fresh page
            // so the report is drawn again from the shared state.
            await Utils.ReportCustom.NavigateToPrevious(Utils.ReportToDraw);
            await this.Restart();
        }

        private async Task NavigateToCurrent()
        {
            await Utils.ReportCustom.NavigateToCurrent();
            await this.Restart();
        }

        #endregion "Commands"

        #region "Methods"

        /// <summary>
        /// Gets the foreign key identifier.
        /// </summary>
        /// <returns>The foreign key id</returns>
        protected override string GetForeignKeyId()
        {
            // Throws instead of returning null, so the base form never gets an empty key.
            if (this.Report == null)
            {
                throw new ArgumentNullException(nameof(this.Report));
            }

            return this.Report.Id;
        }

        /// <summary>
        /// Gets the form sections.
        /// </summary>
        /// <returns>An IEnumerable ReportSection.</returns>
        protected override async Task<IEnumerable<ReportSection>> GetFormSections()
        {
            // Returning null here, or when the report has subreports, gives the base form no
            // sections to draw.
            if (Utils.ReportToDraw == null || this.Report == null)
            {
                _log.Warn("No report has been passed");
                return null;
            }

            if (Utils.ReportToDraw.HasSubreports)
            {
                return null;
            }

            if (this.Report.Sections == null || this.Report.Sections.Count() == 0)
            {
                // The sections are fetched only when the report has none yet, and are stored on
                // the report so that later calls reuse them.
                this.Report.Sections = await this.managementReportSection.Get(this.Report.Id).ConfigureAwait(false);
            }

            // The user is copied to the shared state before InitializeSections, so the
            // customization can read it there as well as from the argument.
            Utils.User = this.User;
            var result = await Utils.ReportCustom.InitializeSections(
                this.User,
                this.Report);
            var finalSections = result;
            if (!string.IsNullOrEmpty(finalSections.ToastMsg) && this._toastService != null)
            {
                // After the ConfigureAwait(false) above, execution may continue off the UI thread,
                // so the toast is shown through InvokeOnMainThread.
                this.InvokeOnMainThread(() => this._toastService.LongAlert(finalSections.ToastMsg));
            }

            // The button text and visibility are read only after InitializeSections, which may
            // change them.
            this.TextToShow = Utils.ReportCustom.ButtonText;
            this.IsResetButtonVisible = Utils.ReportCustom.ShowResetButton;
            this.IsSendButtonVisible = Utils.ReportCustom.ShowButton;

            return finalSections.Sections;
        }

        /// <summary>
        /// Gets the report costumization.
        /// </summary>
        /// <returns>An IReportCustomization.</returns>
        public override IReportCustomization GetReportCostumization()
        {
            return Utils.ReportCustom;
        }

        /// <summary>
        /// Gets the title resource name.
        /// </summary>
        /// <returns>A string.</returns>
        protected override string GetTitleResourceName()
        {
            return this.Report?.TitleResource;
        }

        /// <summary>
        /// Gets the custom form result.
        /// </summary>
        /// <returns>A Task.</returns>
        protected override async Task<ReportInstance> GetCustomFormResult()
        {
            return await Utils.ReportCustom.GetReportInstance(Utils.ReportToDraw);
        }

        /// <summary>
        /// Saves the results.
        /// </summary>
        /// <returns>A Task.</returns>
        protected override async Task SaveResults()
        {
            // The current answers are copied into the instance before the customization sees it.
            this.ReportResults.FieldResults = this.FieldResults.ToList();
            var saveResult = await Utils.ReportCustom.SaveResults(
                this.Report,
                this.ReportResults,
                this.FieldResults);
            // Uses the report's own sections unless the customization returns a replacement set.
            // It can also return a replacement instance.
            var sections = this.Report.Sections;
            if (saveResult != null)
            {
                if (saveResult.Instance != null)
                {
                    this.ReportResults = saveResult.Instance;
                }

                if (saveResult.Sections != null)
                {
                    sections = saveResult.Sections;
                }
            }

            // Every field result gets the same save time.
            this.ReportResults.FieldResults = this.ReportResults.FieldResults.Select(f =>
            {
                f.LastUpdateUtc = DateTime.UtcNow; return f;
            }).ToList();
            // Only fields whose format is exactly "VDate(XXXX)V" or "VTime(XXXX)V" are converted.
            // Empty values and values already starting with "/Date" are left unchanged.
            var ids_fields_dates = sections.SelectMany(c => c.Fields).Where(c => c.Format != null && (c.Format.Equals("VDate(XXXX)V") || c.Format.Equals("VTime(XXXX)V"))).Select(c => c.Id);
            foreach (var id in ids_fields_dates)
            {
                var fieldResult = this.ReportResults.FieldResults.FirstOrDefault(c => c.IdField.Equals(id));
                if (!string.IsNullOrEmpty(fieldResult.Value) && !fieldResult.Value.StartsWith("/Date"))
                {
                    if (fieldResult.Format.Equals("VTime(XXXX)V"))
                    {
                        // A time such as "08:30" becomes TimeSpan(8, 30, 0), whose ToString gives
                        // "08:30:00", before it is converted as a time of day.
                        var arr = fieldResult.Value.Split(':');
                        var ts = new TimeSpan(int.Parse(arr[0]), int.Parse(arr[1]), 0);
                        fieldResult.Value = ts.ToString();
                    }

                    fieldResult.Value = this.DateTimeToMiliseconds(fieldResult.Value, fieldResult.Format.Equals("VTime(XXXX)V"));
                }
            }

            this.ReportResults.CreationTime = DateTime.UtcNow;
            this.ReportResults.LastUpdateUtc = DateTime.UtcNow;
            try
            {
                // A failed send is shown as an alert but does not stop the method: the pending
                // count is still refreshed and the navigation below still happens.
                await this.magementReportInstance.SendReportAsync(this.ReportResults, saveResult != null && saveResult.Closed, true)
                    .ConfigureAwait(false);
            }
            catch (Exception e)
            {
                await this._messageService.ShowAlert(e);
            }

            var pendingReports = await this.magementReportInstance.GetPendingReportsCountAsync().ConfigureAwait(false);
            // Stored as text in the shared state for other pages to read.
            Utils.PendingReports = pendingReports.ToString();

            // GoToMain takes priority over Reload. Without either flag, or with no save result,
            // only this page is closed.
            if (saveResult != null && saveResult.GoToMain)
            {
                await this.GoToMain();
            }
            else if (saveResult != null && saveResult.Reload)
            {
                await this.Restart();
            }
            else
            {
                await this._navigationService.Close(this).ConfigureAwait(false);
            }

            // The customization's results are reset only after the navigation has been started,
            // and only when the save reports the instance as closed.
            if (saveResult != null && saveResult.Closed)
            {
                Utils.ReportCustom.ResetResults();
            }
        }

        /// <summary>
        /// Go to main.
        /// </summary>
        protected async Task GoToMain()
        {
            var report = Utils.ReportToDraw;
            // The shared report's sections are fetched again before the pop, so the next page
            // opened for this report starts from the stored section definitions.
            report.Sections = await this._managementReport.GetSections(Utils.ReportToDraw.Id);
            // The close is queued on the UI thread and not awaited, so GoToMain returns before the
            // pop finishes.
            Xamarin.Forms.Device.BeginInvokeOnMainThread(async () => await this.ExecuteClose());
        }

        /// <summary>
        /// Restart this instance.
        /// </summary>
        /// <returns>A Task.</returns>
        private async Task Restart()
        {
            // A new instance is created instead of reusing this one, so the constructor and form
            // loading run again against the current Utils.ReportToDraw.
            await this._navigationService.Navigate<GenericReportViewModel>();
        }

        /// <summary>
        /// Gets the field results.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>The field results</returns>
        protected override Task<IEnumerable<FieldResult>> GetFieldResults(string id)
        {
            return this._managementReport.GetReportFieldResults(this.Report, id, true);
        }

        /// <summary>
        /// Does the reset.
        /// </summary>
        /// <param name="reopenReport">if set to <c>true</c> [reopen report].</param>
        protected override async void DoReset(bool reopenReport = true)
        {
            // Because this method is async void, errors cannot reach the caller, so they are
            // caught here and passed to ProcessException.
            try
            {
                var currentReportId = Utils.ReportToDraw.Id;
                // The report is fetched again by the id it had before the reset, and replaces the
                // shared report together with a fresh set of its sections.
                Utils.ReportToDraw = await this._managementReport.GetById(currentReportId);
                Utils.ReportToDraw.Sections = await this._managementReport.GetSections(currentReportId);

                await Utils.ReportCustom.ResetCurrent();

                if (reopenReport)
                {
                    await this.Restart();
                }
            }
            catch (Exception ex)
            {
                this.ProcessException(ex);
            }
        }

        /// <summary>
        /// Saves one answer and lets the customization react to it. The method returns null when
        /// there is no report or no loaded sections and results, when the customization is absent,
        /// or when an error occurs.
        /// </summary>
        public async Task<ProcessResultsResult> ProcessResult(string result, string questionId)
        {
            try
            {
                if (this.Report == null || this.Sections == null || this.Sections.Count == 0 || this.FieldResults == null || this.FieldResults.Count == 0)
                {
                    return null;
                }

                if (this.FieldResults != null)
                {
                    var field = this.FieldResults.FirstOrDefault(c => c.IdField.Equals(questionId));
                    if (field != null)
                    {
                        // A null answer is stored as an empty string. An answer whose question id
                        // matches no field is not stored, but is still passed to the
                        // customization.
                        field.Value = result ?? string.Empty;
                    }
                }

                ProcessResultsResult processResult = null;
                if (Utils.ReportCustom != null)
                {
                    processResult = await Utils.ReportCustom.ProcessResult(this.Report, result, questionId, this.FieldResults);
                }

                if (processResult != null)
                {
                    // A reload request refreshes the send button and its text from the
                    // customization and sets RollBackBtn to true.
                    if (processResult.ReloadReport)
                    {
                        this.IsSendButtonVisible = Utils.ReportCustom.ShowButton;
                        this.TextToShow = Utils.ReportCustom.ButtonText;
                        this.RollBackBtn = true;
                    }
                }

                return processResult;
            }
            catch (Exception ex)
            {
                this.ProcessException(ex);
                return null;
            }
        }

        #endregion "Methods"
    }
}
