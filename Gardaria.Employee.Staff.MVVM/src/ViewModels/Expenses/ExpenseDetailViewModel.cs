/*
 * Shows one expense report with its lines and attachments, and offers delete or cancel depending
 * on the report's status. Navigation hands in an Expense through Prepare, or an id and number
 * through Init. InitializeAsync then fetches the full expense and its attachments by the stored id
 * and replaces InputParameter. Most display properties are computed from InputParameter or the
 * line list, so setters and InitializeAsync raise change notifications for them by name. Delete
 * and cancel act on the fetched copy, broadcast a refresh message, show a snackbar and close the
 * page.
 */
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.MVVM.Models.Utils;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Staff.BL.IManagement;
using Gardaria.Employee.Staff.Entities.DataModel;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.MVVM.IViewModels.Expenses;
using Gardaria.Employee.Staff.Resources;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Expenses
{
    public class ExpenseDetailViewModel : BaseExpensesLineViewModel, IExpenseDetailViewModel, IMvxViewModel<Expense>
    {
        /// <summary>
        /// Set by Prepare or Init and used for both fetches in InitializeAsync, so one of them must
        /// run first.
        /// </summary>
        private string _id = default!;
        /// <summary>
        /// Stays null until InitializeAsync finishes a fetch, so delete and cancel do nothing
        /// before that.
        /// </summary>
        private Expense _expenseWithDetail = default!;
        private readonly IMessagingCenterService _messaging;

        private ObservableCollection<ExpenseLine> _listExpenseLines = default!;
        public ObservableCollection<ExpenseLine> ListExpenseLines
        {
            // An unset field yields a fresh empty collection that is not stored, so
            // ExpenseLinesCount and CardSelectedLine read 0 instead of throwing.
            get => _listExpenseLines ?? new ObservableCollection<ExpenseLine>();
            set
            {
                SetProperty(ref _listExpenseLines, value);
                // ExpenseTypeName and Base are raised here because InitializeAsync sets the list
                // right after replacing InputParameter.
                RaisePropertiesChanged(nameof(ListIsVisible), nameof(ExpenseTypeName), nameof(Base));
            }
        }

        private Expense _inputParameter = default!;
        public Expense InputParameter
        {
            get => _inputParameter;
            set
            {
                // Assigned without SetProperty, so only the listed derived properties are
                // notified; StatusIcon, ExpenseTypeName and Base are raised elsewhere.
                _inputParameter = value;
                RaisePropertiesChanged(nameof(Status), nameof(StatusComment), nameof(ListExpenseLines), nameof(AttachmentsCollection), nameof(ExpenseLinesCount), nameof(ReportComment));
            }
        }

        /// <summary>
        /// A report with a single line shows no list; two or more lines are needed.
        /// </summary>
        public bool ListIsVisible => ListExpenseLines is not null && ListExpenseLines.Count() > 1;
        public string ExpenseLineTitle { get; set; } = string.Empty;

        private int _expenseLinePosition;
        public int ExpenseLinePosition
        {
            get => _expenseLinePosition;
            set
            {
                SetProperty(ref _expenseLinePosition, value);
                RaisePropertyChanged("CardSelectedLine");
            }
        }

        public int ExpenseLinesCount => ListExpenseLines.Count;
        public int Status => (int)(InputParameter?.Estado ?? 0);
        public string StatusIcon => AssingStateIcon(InputParameter?.Estado) ?? string.Empty;
        public string StatusComment => InputParameter?.ComentarioRechazo ?? string.Empty;
        public string ReportComment => InputParameter?.Comentario ?? string.Empty;
        public string ExpenseTypeName => InputParameter?.ExpenseType?.Name ?? string.Empty;
        public string Base => InputParameter?.Base?.BaseName ?? string.Empty;
        /// <summary>
        /// The zero-based position is shown one-based: position 0 with 3 lines passes 1 and 3 to
        /// the format.
        /// </summary>
        public string CardSelectedLine => string.Format(AppResources.Expenses_CardCounter, this._expenseLinePosition + 1, this.ListExpenseLines.Count);

        private bool _isPending = default;
        public bool IsPending
        {
            get => _isPending;
            set => SetProperty(ref _isPending, value);
        }

        private bool _isDeletedVisible = default;
        public bool IsDeletedVisible
        {
            get => _isDeletedVisible;
            set => SetProperty(ref _isDeletedVisible, value);
        }

        public IMvxCommand<int> CmdPositionChanged
        {
            get { return new MvxCommand<int>(DoPositionChanged); }
        }

        public IMvxAsyncCommand CmdDeleteRequest
        {
            // Each read builds a new command, and it cannot execute while IsBusy is true.
            get { return new MvxAsyncCommand(DoDeleteRequest, () => !IsBusy); }
        }

        public IMvxAsyncCommand CmdCancelRequest
        {
            get { return new MvxAsyncCommand(DoCancelRequest, () => !IsBusy); }
        }

        public ExpenseDetailViewModel()
        {
            _managementExpenses = Mvx.IoCProvider.Resolve<IManagementExpenses>();
            _fileService = Mvx.IoCProvider.Resolve<IFileService<AttachmentFile>>();
            _messaging = Mvx.IoCProvider.Resolve<IMessagingCenterService>();
            // The empty Expense gives the derived properties an object to read before Prepare or
            // InitializeAsync runs.
            InputParameter = new Expense();
        }

        /// <summary>
        /// The passed expense is shown until InitializeAsync replaces it with the fetched copy;
        /// IsEditable is set false and the attachment list is reset.
        /// </summary>
        public void Prepare(Expense expense)
        {
            this._id = expense.ExpenseId.ToString();
            this.InputParameter = expense;
            this.ExpenseLineTitle = InputParameter.Numero;

            this._attachmentsList = new List<AttachmentFile>();
            this.IsEditable = false;
        }

        /// <summary>
        /// Keeps the constructor's empty Expense as InputParameter until InitializeAsync loads data
        /// for this id.
        /// </summary>
        public void Init(string id, string number)
        {
            this._id = id;
            this.ExpenseLineTitle = number;
            this._attachmentsList = new List<AttachmentFile>();
        }

        public override async Task InitializeAsync()
        {
            // Returning here skips the attachment rebuild and the final notifications as well.
            if (IsBusy || !CanPerformApiOperation())
            {
                return;
            }

            await TryRun(async () =>
            {
                // Attachments are fetched separately and then written onto the expense's Adjuntos,
                // replacing what the expense call returned there.
                var attachments = await _managementExpenses.GetAttachments(_id);
                _expenseWithDetail = await _managementExpenses.GetExpense(_id);

                _expenseWithDetail.Adjuntos = attachments.ToList();

                this.InputParameter = this._expenseWithDetail;
                // Copying ExpenseLines into a new collection goes through the list setter, which
                // raises ListIsVisible, ExpenseTypeName and Base.
                this.ListExpenseLines = new ObservableCollection<ExpenseLine>(InputParameter.ExpenseLines);

                this.IsPending = _expenseWithDetail.Estado == ExpenseStatus.Pending;
                // Uses the same Draft or Cancelled test as the guard in DoDeleteRequest.
                this.IsDeletedVisible = _expenseWithDetail.Estado == ExpenseStatus.Draft || _expenseWithDetail.Estado == ExpenseStatus.Cancelled;

                RaisePropertiesChanged(nameof(ExpenseLinesCount), nameof(ExpenseTypeName), nameof(Base), nameof(CardSelectedLine), nameof(ReportComment));
            });

            // Runs outside TryRun and only once a fetch has set the expense. Each attachment's
            // name, bytes and Id become an AttachmentFile.
            if(!(_expenseWithDetail is null))
            {
                var results = _expenseWithDetail.Adjuntos.Select(attach => AttachmentFile.FromByteArray(attach.Nombre, attach.File, new Guid(attach.Id)));
                this.AttachmentsCollection = new ObservableCollection<AttachmentFile>(results);
            }

            // StatusIcon is raised only here, so the icon follows the status once loading ends.
            RaisePropertiesChanged(nameof(Status), nameof(StatusComment), nameof(ListExpenseLines), nameof(AttachmentsCollection), nameof(ExpenseLinesCount), nameof(ReportComment), nameof(StatusIcon));
        }

        public void DoPositionChanged(int position)
        {
            // The setter also raises CardSelectedLine, so the counter follows the position.
            this.ExpenseLinePosition = position;
        }

        public async Task DoDeleteRequest()
        {
            await TryRun(async () =>
            {
                // Deletion applies only to a loaded Draft or Cancelled report; other statuses
                // leave the command with no effect.
                if (_expenseWithDetail is not null
                    && (_expenseWithDetail.Estado == ExpenseStatus.Draft
                        || _expenseWithDetail.Estado == ExpenseStatus.Cancelled))
                {
                    await _managementExpenses.DeleteDraft(_expenseWithDetail);
                    // Tells subscribers to reload their expense lists before this page closes.
                    this._messaging.Send<string>("RefreshExpensesRequests", "RefreshExpensesRequests");
                    // The toast text key depends on the status: Draft picks the draft key,
                    // Cancelled the cancelled key.
                    _snackBarService.ShowSnack(_translationService.Translate(_expenseWithDetail.Estado == ExpenseStatus.Draft ? "Expenses_Delete_Draft_Request_Toast" : "Expenses_Delete_Cancelled_Request_Toast"), null, null, null, null, 12);
                    await DoCloseAsync();
                }
            });
        }

        public async Task DoCancelRequest()
        {
            await TryRun(async () =>
            {
                // Cancelling a pending report only moves it to Cancelled; the report is
                // not deleted here.
                if (_expenseWithDetail is not null && _expenseWithDetail.Estado == ExpenseStatus.Pending)
                {
                    // Sends the Cancelled status as an int, with an empty comment.
                    await _managementExpenses.ChangeStatusExpenseNote(_expenseWithDetail.ExpenseId.ToString(), (int)ExpenseStatus.Cancelled, string.Empty);
                        this._messaging.Send<string>("RefreshExpensesRequests", "RefreshExpensesRequests");
                        _snackBarService.ShowSnack(_translationService.Translate("Expenses_Cancelled_Pending_Request_Toast"), null, null, null, null, 12);
                        await DoCloseAsync();
                }
            });
        }

        /// <summary>
        /// Draft, pending-like, approved-like and closed-out statuses each get one icon file; null
        /// or any status not in the switch gives an empty string.
        /// </summary>
        private string AssingStateIcon(ExpenseStatus? state)
        {
            string icon = "";

            if (state.HasValue)
            {
                switch (state.Value)
                {
                    case ExpenseStatus.Draft:
                        icon = "draft-gasto.svg";
                        break;
                    case ExpenseStatus.Pending:
                    case ExpenseStatus.Modified:
                    case ExpenseStatus.PendingUpdating:
                        icon = "pending-gasto.svg";
                        break;
                    case ExpenseStatus.Confirmed:
                    case ExpenseStatus.PendingPayment:
                        icon = "ok-gasto.svg";
                        break;
                    case ExpenseStatus.Denied:
                    case ExpenseStatus.Paid:
                    case ExpenseStatus.ProcessedIncorrectly:
                    case ExpenseStatus.Cancelled:
                        icon = "ko-gasto.svg";
                        break;
                }
            }

            return icon;
        }
    }
}
