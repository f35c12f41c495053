/*
 * Shows one expense report to an approver and lets them approve or reject it. MvvmCross passes a
 * list item through Prepare, or an id and number through Init. InitializeAsync then starts
 * TryLoadDataTask, which fetches the full expense and its attachments by _id, fills
 * InputParameter.Value and the line list, and raises change notifications for the display
 * properties derived from them. Approving calls DoChangeStatusExpense at once. Rejecting first
 * opens a comment dialog through IsRejected, and DoAcceptCommentDialog needs a non-empty comment
 * before it sends the Denied status.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.MVVM.Models.Utils;
using Gardaria.Employee.Staff.BL.IManagement;
using Gardaria.Employee.Staff.Entities.DataModel;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Entities.Models;
using Gardaria.Employee.Staff.MVVM.IViewModels.Expenses;
using Gardaria.Employee.Staff.MVVM.Models.Expenses;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;
using Gardaria.Employee.Staff.Resources;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Expenses
{
    /// <summary>
    /// Navigation passes an ExpensesListItem in and receives a bool back: a status change closes
    /// with true, and DoCloseAsync closes with false.
    /// </summary>
    public class ExpensesMyTasksLineViewModel : BaseExpensesLineViewModel, IExpensesMyTasksLinesViewModel, IMvxViewModel<ExpensesListItem, bool>
    {
        private readonly IManagementExpenses _managementExpense;
        /// <summary>
        /// Guards DoCloseAsync so the navigation close runs at most once, even if the close command
        /// fires twice.
        /// </summary>
        protected bool _closed;
        /// <summary>
        /// Key sent to GetExpense, GetAttachments and ChangeStatusExpenseNote; set by either
        /// Prepare or Init.
        /// </summary>
        private string _id;
        private Expense _expenseWithDetail;
        private ExpensesListItem _inputParameter;
        private bool _isRejected;
        private bool _isLblErrorVisible;
        private int _expenseLinePosition;
        private string _loadingText;
        private string _popUpDialogComment;
        private ObservableCollection<AttachmentFile> _attachments;
        private ObservableCollection<ExpenseLine> _listExpenseLines;
        
        public string ExpenseLineTitle { get; set; } = string.Empty;

        public ExpensesListItem InputParameter
        {
            get => _inputParameter;
            set
            {
                _inputParameter = value;
                RaisePropertiesChanged("Status", "Ceco", "Base", "StatusComment", "AttachmentsCollection"
                    , "ExpenseLinesCount", "ReportComment");
            }
        }

        public bool IsRejected
        {
            get => _isRejected;
            set => SetProperty(ref _isRejected, value);
        }

        public bool IsLblErrorVisible
        {
            get => _isLblErrorVisible;
            set => SetProperty(ref _isLblErrorVisible, value);
        }
        
        /// <summary>
        /// True only for Pending or ApprovalDelegated; with a null InputParameter the nullable
        /// comparison is false, so the buttons stay hidden.
        /// </summary>
        public bool ShowApproverButtons => InputParameter?.State == ExpenseStatus.Pending ||
                                           InputParameter?.State == ExpenseStatus.ApprovalDelegated;

        /// <summary>
        /// Needs more than one line, so a report with a single line shows no list.
        /// </summary>
        public bool ListIsVisible => ListExpenseLines != null && ListExpenseLines.Count > 1;

        public int ExpenseLinePosition
        {
            get => _expenseLinePosition;
            set
            {
                SetProperty(ref _expenseLinePosition, value);
                RaisePropertyChanged(nameof(CardSelectedLine));
            }
        }

        /// <summary>
        /// Cannot throw on a null field, because the ListExpenseLines getter substitutes an empty
        /// collection.
        /// </summary>
        public int ExpenseLinesCount => ListExpenseLines.Count;

        /// <summary>
        /// Casts the state to its int value, or 0 when InputParameter or its State is null.
        /// </summary>
        public int Status => (int?) InputParameter?.State ?? 0;

        public string LoadingText { get => _loadingText ?? AppResources.Travels_Loading;
            set => SetProperty(ref _loadingText, value);
        }

        public string PopUpDialogComment { get => _popUpDialogComment ?? string.Empty;
            set => SetProperty(ref _popUpDialogComment, value);
        }

        public string RequestDate => InputParameter?.RequestDateShort ?? string.Empty ;
        public string ResponsableName => !string.IsNullOrEmpty(InputParameter?.ResponsableName) ? InputParameter?.ResponsableName : "-";
        public string EmployeeName => !string.IsNullOrEmpty(InputParameter?.OwnerName) ? InputParameter?.OwnerName : "-";
        /// <summary>
        /// Gives "-" only when User is null; a present User with a null EmployeeJob yields null.
        /// </summary>
        public string EmployeeJob => InputParameter?.Value?.User != null ? InputParameter?.Value?.User?.EmployeeJob : "-";
        public string EmployeeDepartament => InputParameter?.Value?.User != null ? InputParameter?.Value?.User?.Departamento : "-";
        public string StatusIcon => AssingStateIcon(InputParameter?.State) ?? string.Empty;
        public string StatusComment => InputParameter?.RejectedComment ?? string.Empty;
        public string Ceco => InputParameter?.Value?.ExpenseType?.Name ?? string.Empty;
        public string Base => InputParameter?.Value?.Base?.BaseName ?? string.Empty;
        /// <summary>
        /// Shows a 1-based position, for example position 0 of 3 lines passes 1 and 3 to the format
        /// string; with no lines it shows "-".
        /// </summary>
        public string CardSelectedLine => ListExpenseLines.Count > 0 ? string.Format(AppResources.Expenses_CardCounter, _expenseLinePosition + 1, ListExpenseLines.Count) : "-";
        public string ReportComment => InputParameter?.Comment ?? string.Empty;

        private List<decimal> _dontNeedExpensesAttachmentsIds = new List<decimal>() {
                13,
                28, 29, 30, 35, 36, 37, 38
        };

        public ObservableCollection<AttachmentFile> Attachments
        {
            // While the field is unset, each read returns a new empty collection rather than null.
            get => _attachments ?? new ObservableCollection<AttachmentFile>();
            set => SetProperty(ref _attachments, value);
        }

        public ObservableCollection<ExpenseLine> ListExpenseLines
        {
            get => _listExpenseLines ?? new ObservableCollection<ExpenseLine>();
            set
            {
                SetProperty(ref _listExpenseLines, value);
                // CardSelectedLine, ExpenseLinesCount and ListIsVisible are computed from this
                // list, so the view must be told they changed with it.
                RaisePropertiesChanged(nameof(ExpenseLinePosition), nameof(CardSelectedLine), nameof(ExpenseLinesCount), nameof(ListIsVisible));
            }
        }
        
        /// <summary>
        /// Stays false until TryLoadDataTask assigns AttachmentsCollection, which it does on every
        /// path after the API check passes.
        /// </summary>
        public override bool IsButtonEnabled => AttachmentsCollection != null;
        /// <summary>
        /// Each read of these command properties builds a new command instance.
        /// </summary>
        public IMvxAsyncCommand CmdApproveExpenseNote => new MvxAsyncCommand(DoApproveExpense);
        public IMvxAsyncCommand CmdRejectExpenseNote => new MvxAsyncCommand(ShowPopUpDialog);
        public IMvxAsyncCommand CmdAcceptDialog => new MvxAsyncCommand(DoAcceptCommentDialog);
        public IMvxAsyncCommand CmdRejectDialog => new MvxAsyncCommand(DoRejectCommentDialog);
        public IMvxCommand<int> CmdPositionChanged => new MvxCommand<int>(DoPositionChanged);
        
        public MvxNotifyTask LoadDataTask { get; set; }

        public ExpensesMyTasksLineViewModel()
        {
            // InputParameter starts as an empty item so the derived properties and TryLoadDataTask
            // have a non-null object to read and fill before any parameter arrives.
            _managementExpense = Mvx.IoCProvider.Resolve<IManagementExpenses>();
            _attachmentsList = new List<AttachmentFile>();
            InputParameter = new ExpensesListItem();
        }

        public void Prepare(ExpensesListItem expensesItem)
        {
           _id = expensesItem.Id.ToString();
           // Assigns the field directly, so no change notifications are raised here;
           // TryLoadDataTask raises them after loading.
           _inputParameter = expensesItem;
           ExpenseLineTitle = expensesItem.Numero;
        }
        
        /// <summary>
        /// Unlike Prepare, this leaves InputParameter as the empty constructor item until the load
        /// fills its Value.
        /// </summary>
        public void Init(string id, string number)
        {
            _id = id;
            ExpenseLineTitle = number;
        }
        
        public override Task InitializeAsync()
        {
            // Wrapping the load in MvxNotifyTask lets the view bind to its progress;
            // InitializeAsync returns without waiting for the load to finish.
            LoadDataTask = MvxNotifyTask.Create(TryLoadDataTask);
            return Task.CompletedTask;
        }

        public void DoPositionChanged(int position)
        {
            ExpenseLinePosition = position;
        }

        protected override async Task DoCloseAsync()
        {
            if (!_closed)
            {
                _closed = true;
                await _navigationService.Close(this, false);
            }
        }

        private async Task DoRejectCommentDialog()
        {
            // Cancelling only hides the dialog; PopUpDialogComment keeps whatever was typed.
            IsRejected = false;
            await Task.FromResult(true);
        }

        private async Task DoAcceptCommentDialog()
        {
            // Exits silently when the base class reports that no API call can be made.
            if(!CanPerformApiOperation()) return;
            // An empty comment shows the error label and keeps the dialog open instead of sending
            // the rejection.
            if (string.IsNullOrEmpty(PopUpDialogComment))
            {
                IsLblErrorVisible = true;
                return;
            }
            
            LoadingText = AppResources.Loading_Saving_Request;
            await DoRejectExpense();
        }

        private async Task ShowPopUpDialog()
        {
            // Only opens the comment dialog; the rejection is sent later from
            // DoAcceptCommentDialog.
            IsRejected = true;
            await Task.FromResult(true);
        }

        private async Task DoRejectExpense()
        {
            await DoChangeStatusExpense(ExpenseStatus.Denied);
        }

        private async Task DoApproveExpense()
        {
            await DoChangeStatusExpense(ExpenseStatus.Confirmed);
        }

        /// <summary>
        /// Order inside TryRun: hide the dialog, send the status, show the confirmation screen,
        /// wait, close this view with true, then record analytics.
        /// </summary>
        private async Task DoChangeStatusExpense(ExpenseStatus expenseStatus)
        {
            await TryRun(async () =>
            {
                LoadingText = AppResources.Loading_Saving_Request;
                IsRejected = false;
                // The dialog comment is sent only with Denied; approval sends an empty string.
                await _managementExpense.ChangeStatusExpenseNote(_id, (int) expenseStatus, expenseStatus == ExpenseStatus.Denied ? PopUpDialogComment : string.Empty);
                await _navigationService.Navigate<ExpensesConfirmationViewModel>();
                // Keeps the confirmation screen visible for 2.5 seconds before this view closes.
                await Task.Delay(2500);
                await _navigationService.Close(this, true);
                
                // Analytics run on a pool thread after the view has closed, reading details from
                // InputParameter.Value with fallbacks for missing fields.
                await Task.Run(() =>
                {
                    _managementStaffAnalytics.TrackExpensesApproveOrDeny(
                        InputParameter.EmployeeName ?? string.Empty,
                        InputParameter.Value.Fecha ?? DateTime.Now, 
                        expenseStatus.ToString(), 
                        DateTime.Now,
                        InputParameter.Value.Numero ?? string.Empty,
                        InputParameter.Value.Ceco?.CentroCoste ?? string.Empty,
                        InputParameter.Value.Ceco?.DisplayName ?? string.Empty,
                        InputParameter.Value.Base?.BaseName ?? string.Empty,
                        InputParameter.Value.Importe ?? 0,
                        InputParameter.Value.EmployeeCIF ?? string.Empty);
                }).ConfigureAwait(false);
            });
        }
        
        private async Task TryLoadDataTask()
        {
            if (!CanPerformApiOperation())
                return;
            
            // Declared outside the TryRun lambda so the result survives it; it stays null if
            // either call fails.
            IEnumerable<AdjuntoModel> attachments = null;
            
            await TryRun(async () =>
            {
                var resultadoExpense = await _managementExpense.GetExpense(_id);
                _expenseWithDetail = resultadoExpense;

                attachments = await _managementExpense.GetAttachments(_id);
                
                // Replacing Value on the existing object bypasses the InputParameter setter, so
                // the explicit notifications below are needed.
                InputParameter.Value = _expenseWithDetail; 
                ListExpenseLines =
                    new ObservableCollection<ExpenseLine>(_expenseWithDetail.ExpenseLines);
            });
            
            // Raised even when TryRun failed, so the view then refreshes with whatever data it
            // already had.
            RaisePropertiesChanged(nameof(ListExpenseLines), nameof(Ceco), nameof(Base), nameof(Status), nameof(StatusIcon), nameof(StatusComment), 
                nameof(ExpenseLinesCount), nameof(ShowApproverButtons), nameof(EmployeeJob), nameof(ResponsableName),
                nameof(EmployeeName), nameof(RequestDate), nameof(EmployeeDepartament));
            
            if (attachments != null && attachments.Any())
            {
                // Each attachment Id goes to the Guid constructor, which throws if the value is
                // not in a valid Guid form.
                var docs = attachments.Select(attach =>
                    AttachmentFile.FromByteArray(attach.Nombre, attach.File, new Guid(attach.Id)));
                AttachmentsCollection = new ObservableCollection<AttachmentFile>(docs);
            }
            else
            {
                // No attachments or a failed load still yields an empty, non-null collection,
                // which turns IsButtonEnabled true.
                AttachmentsCollection = new ObservableCollection<AttachmentFile>();
            }
            
            RaisePropertiesChanged(nameof(IsButtonEnabled));
        }

        /// <summary>
        /// Draft, Pending and Confirmed each get their own icon, while Denied and Delete share one;
        /// any other state, including ApprovalDelegated and null, gives an empty string.
        /// </summary>
        private string AssingStateIcon(ExpenseStatus? state)
        {
            var icon = "";
            
            switch (state)
            {
                case ExpenseStatus.Draft:
                    icon = "draft-gasto.svg";
                    break;
                case ExpenseStatus.Pending:
                    icon = "pending-gasto.svg";
                    break;
                case ExpenseStatus.Confirmed:
                    icon = "ok-gasto.svg";
                    break;
                case ExpenseStatus.Denied:
                case ExpenseStatus.Delete:
                    icon = "ko-gasto.svg";
                    break;
            }

            return icon;
        }
    }
}
