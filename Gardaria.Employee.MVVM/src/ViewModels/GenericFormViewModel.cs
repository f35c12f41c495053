using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using MvvmCross.Commands;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.MVVM.IViewModels;
using Gardaria.Employee.MVVM.ViewModels.Base;
using Gardaria.Employee.Resources;

namespace Gardaria.Employee.MVVM.ViewModels
{
    /// <summary>
    /// A report form: loads the report's sections and the answers of its instance, shows them, and
    /// on send checks the mandatory questions through the report customization before the concrete
    /// report saves and sends the answers. The concrete report says where the sections, the
    /// instance and the answers come from and how they are saved.
    /// </summary>
    public abstract class GenericFormViewModel : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// How many unanswered questions the validation alert lists by name.
        /// </summary>
        private const int MaxErrorsListed = 3;

        private string _title;
        private List<ReportSection> _sections;
        private Dictionary<string, string> _pendingQuestionsIds = new Dictionary<string, string>();
        private string _textToShow;
        private bool _isSendButtonVisible = true;
        private bool _isResetButtonVisible;
        private bool _isSendingReport;
        private string _sendingReportText;

        #endregion

        #region Properties

        /// <summary>
        /// The report drawn; the concrete report sets it before the form loads.
        /// </summary>
        public Report Report { get; set; }

        /// <summary>
        /// The instance being answered; its FieldResults are copied from FieldResults when saving.
        /// </summary>
        public ReportInstance ReportResults { get; set; }

        /// <summary>
        /// The current answer of every question, one per field.
        /// </summary>
        public List<FieldResult> FieldResults { get; set; }

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public List<ReportSection> Sections
        {
            get => _sections;
            set => SetProperty(ref _sections, value);
        }

        /// <summary>
        /// The questions the last send found unanswered, keyed by field id, with the error each
        /// field shows. Replaced as a whole, so the fields hear one change per check.
        /// </summary>
        public Dictionary<string, string> PendingQuestionsIds
        {
            get => _pendingQuestionsIds;
            set => SetProperty(ref _pendingQuestionsIds, value);
        }

        /// <summary>
        /// The send button's text.
        /// </summary>
        public string TextToShow
        {
            get => _textToShow;
            set => SetProperty(ref _textToShow, value);
        }

        public bool IsSendButtonVisible
        {
            get => _isSendButtonVisible;
            set => SetProperty(ref _isSendButtonVisible, value);
        }

        public bool IsResetButtonVisible
        {
            get => _isResetButtonVisible;
            set => SetProperty(ref _isResetButtonVisible, value);
        }

        public bool IsSendingReport
        {
            get => _isSendingReport;
            set => SetProperty(ref _isSendingReport, value);
        }

        public string SendingReportText
        {
            get => _sendingReportText;
            set => SetProperty(ref _sendingReportText, value);
        }

        public IMvxAsyncCommand CmdSendReport => new MvxAsyncCommand(SendReportAsync, () => !IsSendingReport);

        /// <summary>
        /// Leaving the form asks first, with the texts the customization gives; a customization
        /// that gives none lets the form close straight away.
        /// </summary>
        public IMvxAsyncCommand BackButton => new MvxAsyncCommand(CloseReportAsync);

        public IMvxCommand CmdResetReport => new MvxCommand(() => DoReset(), () => IsResetButtonVisible);

        #endregion

        #region Lifecycle

        public override async Task InitializeAsync()
        {
            await base.InitializeAsync();
            await LoadFormAsync();
        }

        #endregion

        #region Report hooks

        /// <summary>
        /// The id of the report the new instance belongs to.
        /// </summary>
        protected abstract string GetForeignKeyId();

        /// <summary>
        /// The sections to draw; null when the report draws none.
        /// </summary>
        protected abstract Task<IEnumerable<ReportSection>> GetFormSections();

        public abstract IReportCustomization GetReportCostumization();

        protected abstract string GetTitleResourceName();

        /// <summary>
        /// An instance already started for this report; null starts a new one.
        /// </summary>
        protected abstract Task<ReportInstance> GetCustomFormResult();

        /// <summary>
        /// Saves and sends the answers, then leaves or reloads the form.
        /// </summary>
        protected abstract Task SaveResults();

        /// <summary>
        /// The answers for a new instance with the given id, one per field.
        /// </summary>
        protected abstract Task<IEnumerable<FieldResult>> GetFieldResults(string id);

        protected abstract void DoReset(bool reopenReport = true);

        /// <summary>
        /// Closes the form.
        /// </summary>
        public virtual async Task ExecuteClose()
        {
            await _navigationService.Close(this);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Loads the title, the sections and the answers. Answers of a started instance are written
        /// into their fields' default values, so the fields show them.
        /// </summary>
        protected async Task LoadFormAsync()
        {
            await TryRun(async () =>
            {
                Title = _translationService.Translate(GetTitleResourceName());

                var sections = (await GetFormSections())?.ToList();
                if (sections == null)
                {
                    return;
                }

                ReportResults = await GetCustomFormResult() ?? new ReportInstance
                {
                    Id = Guid.NewGuid().ToString(),
                    ReportId = GetForeignKeyId(),
                    Login = User?.GetEmail(),
                    CreationTime = DateTime.UtcNow
                };

                FieldResults = ReportResults.FieldResults != null && ReportResults.FieldResults.Any()
                    ? ReportResults.FieldResults.ToList()
                    : (await GetFieldResults(ReportResults.Id))?.ToList() ?? new List<FieldResult>();

                var fields = sections.Where(s => s.Fields != null).SelectMany(s => s.Fields);
                foreach (var field in fields)
                {
                    var result = FieldResults.FirstOrDefault(r => r.IdField == field.Id);
                    if (result?.Value != null)
                    {
                        field.DefaultValue = result.Value;
                    }
                }

                PendingQuestionsIds = new Dictionary<string, string>();
                Sections = sections;
            });
        }

        /// <summary>
        /// Sends only when every mandatory question the customization checks is answered; otherwise
        /// marks the unanswered ones and lists the first of them in an alert.
        /// </summary>
        private async Task SendReportAsync()
        {
            if (Report == null || FieldResults == null)
            {
                return;
            }

            var customization = GetReportCostumization();
            var validationInfo = await customization.GetValidationFields(Report, FieldResults);

            // Results named by the customization belong to questions the user cannot reach, so
            // they are not checked.
            var unreachableIds = new HashSet<string>(validationInfo?.Results?.Select(r => r.IdField) ?? Enumerable.Empty<string>());
            var fields = (validationInfo?.Sections ?? Sections ?? Enumerable.Empty<ReportSection>())
                .Where(s => s.Fields != null)
                .SelectMany(s => s.Fields)
                .Where(f => !unreachableIds.Contains(f.Id))
                .ToList();

            IEnumerable<FieldResult> results = FieldResults;
            var errors = new StringBuilder();
            var numErrors = customization.DoValidation(fields, ref results, ref errors, out var pendingIds, MaxErrorsListed);

            PendingQuestionsIds = pendingIds
                .GroupBy(p => p.FieldId)
                .ToDictionary(g => g.Key, g => g.First().Error);

            if (numErrors > 0)
            {
                await _messageService.ShowAlert(AppResources.Reports_MandatoryHeaderText, errors.ToString(),
                    AppResources.Dialog_AcceptButton, null);
                return;
            }

            FieldResults = results.ToList();
            IsSendingReport = true;
            SendingReportText = AppResources.Reports_Sending;
            try
            {
                await SaveResults();
            }
            catch (Exception ex)
            {
                ProcessException(ex);
                ShowGenericError();
            }
            finally
            {
                IsSendingReport = false;
            }
        }

        private async Task CloseReportAsync()
        {
            var closeInfo = GetReportCostumization()?.GetCloseReportDialogInfo();
            if (closeInfo == null)
            {
                await ExecuteClose();
                return;
            }

            await _messageService.ShowConfirmation(
                closeInfo.Title,
                closeInfo.Message,
                AppResources.GenericReport_Popup_Exit_CancelButton,
                null,
                AppResources.GenericReport_Popup_Exit_ExitButton,
                async () => await ExecuteClose());
        }

        #endregion
    }
}
