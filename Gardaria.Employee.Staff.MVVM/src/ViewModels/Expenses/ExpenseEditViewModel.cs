/*
 * Drives the screen where an employee creates a new expense note or edits an existing one, made up
 * of expense lines and file attachments. Prepare stores the incoming Expense, and InitializeAsync
 * then loads either the user's allowed expense types (new note) or the saved note with its lines
 * and attachments (existing note). Lines are added and edited on ExpensesLineViewModel, and
 * attachments come from the file service into a list that always holds a placeholder "add" entry.
 * Saving copies the real attachments into the Expense, checks that types needing an attachment
 * have one, then saves or relaunches the note and closes with the result. CheckExpenseCommand is
 * re-run after loads and edits to lock the type selector once any line exists.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using FluentDateTime;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using static Gardaria.Employee.MVVM.ViewModels.SelectionViewModel;
using Gardaria.Employee.Staff.BL.IManagement;
using Gardaria.Employee.Staff.Entities.DataModel;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Entities.Exceptions;
using Gardaria.Employee.Staff.Entities.Models;
using Gardaria.Employee.Staff.MVVM.IViewModels.Expenses;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;
using Gardaria.Employee.Staff.Resources;
using Xamarin.Essentials;
using Xamarin.Forms;
using Gardaria.Employee.MVVM.Models.Utils;
using System.IO;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Services.Models;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Expenses
{
    public class ExpenseEditViewModel : BaseExpensesLineViewModel, IExpenseEditViewModel, IMvxViewModel<Expense, Expense>
    {
        /// <summary>
        /// Holds the type-selection command. CheckExpenseCommand sets it to null once the note has
        /// lines, so CmdDoSelectExpenseType then yields null and the selector has no command to
        /// run.
        /// </summary>
        private Lazy<IMvxAsyncCommand> _cmdDoSelectType;

        /// <summary>
        /// Candidate types taken from the user's CollectiveExpenses by the load methods;
        /// DoSelectType builds its pick list from it.
        /// </summary>
        private List<ExpenseTypeModel> expenseTypes;

        private Expense _inputParameter;

        private Expense InputParameter
        {
            // Creates an empty Expense on first read, so IsNewExpense and other readers work even
            // before Prepare runs.
            get
            {
                _inputParameter = _inputParameter ?? new Expense();
                return _inputParameter;
            }
            // For a saved note, the display name of its type is copied into ExpenseType so the
            // label and the new-line command's condition reflect the loaded data.
            set
            {
                _inputParameter = value;
                if (!IsNewExpense)
                {
                    if (_inputParameter.ExpenseType != null)
                    {
                        ExpenseType = _inputParameter.ExpenseType.Name;
                    }
                    CmdCreateNewExpenseLine.RaiseCanExecuteChanged();
                    RaisePropertiesChanged(nameof(ExpenseType));
                }
            }
        }

        /// <summary>
        /// A note counts as new until it has an ExpenseId, so every new/existing branch in this
        /// class hangs on that one value.
        /// </summary>
        private bool IsNewExpense => !InputParameter.ExpenseId.HasValue;

        private bool _isBaseEditable;
        public bool IsBaseEditable
        {
            get => _isBaseEditable;
            set => SetProperty(ref _isBaseEditable, value);
        }

        public bool AddAttachmentsEnabled
        {
            get => _addAttachmentsEnabled;
            set => SetProperty(ref _addAttachmentsEnabled, value);
        }

        private int _maxFiles = 5;
        public int MaxFiles
        {
            get => _maxFiles;
            set => SetProperty(ref _maxFiles, value);
        }

        public bool IsNewLineButtonEnabled
        {
            // Reads the backing field directly, so it relies on Prepare having set InputParameter
            // first.
            get => _inputParameter.ExpenseType != null;
        }

        private bool _isLabel;
        public bool IsLabel
        {
            get => _isLabel;
            set => SetProperty(ref _isLabel, value);
        }

        private bool _addAttachmentsEnabled;

        public bool ExpenseLinesListIsEmpty
        {
            get
            {
                // ExpensesLines creates its collection on demand, so this is true exactly when
                // there are no lines.
                return ExpensesLines?.Any() == false;
            }
        }

        public override bool IsButtonEnabled                        
        {
            // Needs at least one line in every case. For a saved note that has attachments it also
            // waits for _areImagesLoaded, which LoadEditExpense sets only after converting those
            // attachments into AttachmentFile entries.
            get
            {
                if (IsNewExpense)
                {
                    return _inputParameter.ExpenseLines != null && _inputParameter.ExpenseLines.Count > 0;
                }
                else
                {
                    if (_inputParameter.Adjuntos?.Count > 0)
                    {
                        return _inputParameter.ExpenseLines != null && _inputParameter.ExpenseLines.Count > 0 && _areImagesLoaded;
                    }
                    else
                    {
                        return _inputParameter.ExpenseLines != null && _inputParameter.ExpenseLines.Count > 0;
                    }
                }
            }
        }

        public bool IsExpenseCommentEmpty
        {
            // Despite its name, this is true when the comment contains text.
            get => !string.IsNullOrEmpty(ExpenseComment);
        }

        private string _expenseComment;
        public string ExpenseComment
        {
            get => _expenseComment;
            set => SetProperty(ref _expenseComment, value);
        }

        private string _imageError;
        public string ImageError
        {
            get
            {
                // The collection always starts with the placeholder add entry, so more than one
                // item means at least one real file. For example, placeholder plus one photo gives
                // a count of 2 and hides the error.
                var components = AttachmentsCollection;
                if (components?.Count() > 1)
                {
                    return string.Empty;
                }
                return _imageError;
            }
            set => SetProperty(ref _imageError, value);
        }

        private string _expenseType;
        public string ExpenseType
        {
            get => _expenseType;
            set => SetProperty(ref _expenseType, value);
        }

        private string _loadingText;
        public string LoadingText
        {
            // Falls back to the generic loading text whenever no specific text has been set.
            get => _loadingText ?? AppResources.Travels_Loading;
            set => SetProperty(ref _loadingText, value);
        }

        public string ExpenseLineTitle
        {
            get
            {
                return IsNewExpense ? AppResources.Expenses_NewExpensesTitlePage : _inputParameter.Numero;
            }
        }

        public string NewOrEditExpense_TitlePage
        {
            get
            {
                return IsNewExpense ? AppResources.Expenses_NewExpensesTitlePage : AppResources.Expenses_DraftExpensesTitlePage;
            }
        }

        private ObservableCollection<ExpenseLine> _expensesLines;

        public ObservableCollection<ExpenseLine> ExpensesLines
        {
            get
            {
                if (_expensesLines == null)
                {
                    _expensesLines = new ObservableCollection<ExpenseLine>();
                }
                return _expensesLines;
            }
            set
            {
                _expensesLines = value;
                RaisePropertyChanged(nameof(ExpensesLines));
                RaisePropertyChanged(nameof(ExpenseLinesListIsEmpty));
            }
        }

        public IMvxAsyncCommand CmdDoSelectExpenseType => _cmdDoSelectType?.Value;

        /// <summary>
        /// Placeholder entry shown as the add tile. CreatedDay = DateTime.MaxValue makes every
        /// OrderByDescending(CreatedDay) put it first, and its Name is how the attachment counts
        /// and AddPhotosToExpenses tell it apart from real files.
        /// </summary>
        private readonly AttachmentFile attachmentFirstButton = new AttachmentFile
        {
            Name = "AddButton",
            CreatedDay = DateTime.MaxValue
        };

        /// <summary>
        /// Each access builds a new command, and its can-execute reads AddAttachmentsEnabled at
        /// that moment.
        /// </summary>
        public IMvxAsyncCommand AddAttachment => new MvxAsyncCommand(DoAddAttachment, () => AddAttachmentsEnabled);

        public IMvxAsyncCommand<AttachmentFile> DeleteAttachment => new MvxAsyncCommand<AttachmentFile>(DoDeleteAttachment, (ImageInfo) => true);

        public IMvxAsyncCommand CmdSendExpense => new MvxAsyncCommand(DoSendExpenseNote, () => true);

        public IMvxAsyncCommand CmdSaveDraftExpense => new MvxAsyncCommand(DoSaveDraftExpenseNote, () => true);

        /// <summary>
        /// The new-line command can run only after a type name has been chosen, either
        /// automatically or through DoSelectType.
        /// </summary>
        public IMvxAsyncCommand CmdCreateNewExpenseLine => new MvxAsyncCommand(DoCreateNewLine, () => ExpenseType != null && ExpenseType != string.Empty);

        public IMvxCommand<ExpenseLine> CmdDeleteItemSelected => new MvxCommand<ExpenseLine>(DoDeleteItemSelected);

        public IMvxAsyncCommand<ExpenseLine> CmdEditItemSelected => new MvxAsyncCommand<ExpenseLine>(DoEditItemSelected, (obj) => true);

        /// <summary>
        /// Blocked while IsBusy, so a delete cannot start during another load or save.
        /// </summary>
        public IMvxAsyncCommand CmdDeleteRequest => new MvxAsyncCommand(DoDeleteRequest, () => !IsBusy);

        private bool _isDeletedVisible;
        public bool IsDeletedVisible
        {
            get => _isDeletedVisible;
            set => SetProperty(ref _isDeletedVisible, value);
        }

        public ExpenseEditViewModel()
        {
            // Resolves the expense, file and messaging services from the MvvmCross IoC container
            // at construction time.
            _managementExpenses = Mvx.IoCProvider.Resolve<IManagementExpenses>();
            _fileService = Mvx.IoCProvider.Resolve<IFileService<AttachmentFile>>();
            _messagingCenter = Mvx.IoCProvider.Resolve<IMessagingCenterService>();
        }

        /// <summary>
        /// MvvmCross calls this with the navigation parameter before InitializeAsync. A null
        /// parameter becomes a blank Expense, which means a new note.
        /// </summary>
        public void Prepare(Expense parameter)
        {
            InputParameter = parameter ?? new Expense();
            // Resets the working list to just the placeholder; LoadEditExpense later appends any
            // saved attachments to it.
            _attachmentsList = new List<AttachmentFile> { attachmentFirstButton };
            IsEditable = true;
            AddAttachmentsEnabled = true;
            LoadingText = AppResources.Travels_Loading;
        }

        public MvxNotifyTask LoadMyExpensesLinesTask { get; set; }

        public override Task InitializeAsync()
        {
            // Wraps the load in an MvxNotifyTask so the view can bind to its progress and
            // failures, and returns at once so navigation does not wait for the network calls.
            LoadMyExpensesLinesTask = MvxNotifyTask.Create(TryLoadMyExpensesLines);
            return Task.CompletedTask;
        }

        protected override Task DoCloseAsync()
        {
            // Closing without saving hands null back to the page that opened this one.
            return ReturnExpenseCreatedOrUpdated(null);
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();

            // Re-raised each time the page appears, for example after returning from the line
            // editor, so the bindings pick up lines and flags that changed while it was hidden.
            RaisePropertiesChanged(new[] {
                nameof(ExpensesLines),
                nameof(IsButtonEnabled),
                nameof(ExpenseLinesListIsEmpty),
                nameof(AddAttachmentsEnabled)});
        }

        private async Task TryLoadMyExpensesLines()
        {
            // Does nothing if another operation is running or an API call is not currently
            // allowed.
            if (IsBusy || !CanPerformApiOperation())
            {
                return;
            }
            if (IsNewExpense)
            {
                await LoadExpenseTypes();
            }
            else
            {
                await LoadEditExpense();
            }
            // Runs after loading so the type selector lock and IsLabel reflect the lines that were
            // just loaded.
            CheckExpenseCommand();
            // Rebuilds the bound collection from the working list, sorted newest first, which
            // keeps the placeholder at the top.
            var attachmentList = _attachmentsList.OrderByDescending(a => a.CreatedDay).ToList();
            AttachmentsCollection = new ObservableCollection<AttachmentFile>(attachmentList);
            // Only drafts offer the delete action.
            IsDeletedVisible = (InputParameter.Estado == ExpenseStatus.Draft);
            RaisePropertiesChanged(nameof(IsNewLineButtonEnabled));
        }

        public async Task DoDeleteRequest()
        {
            await base.TryRun(async () =>
            {
                if (InputParameter != null)
                {
                    // Only a draft is deleted; for any other status the request does nothing.
                    if (InputParameter.Estado == ExpenseStatus.Draft)
                    {
                        await _managementExpenses.DeleteDraft(InputParameter);
                        // Broadcasts a refresh message so expense request lists elsewhere reload,
                        // then shows a toast and closes with a null result.
                        _messagingCenter.Send("RefreshExpensesRequests", "RefreshExpensesRequests");
                        _snackBarService.ShowSnack(_translationService.Translate("Expenses_Delete_Draft_Request_Toast"), null, null, null, null, 12, 51f, 20f, 20f, 20f, TypeFaceStyleEnum.Bold, AnimationsEnum.None);
                        await DoCloseAsync();
                    }
                }
            }, false, false);
        }

        private async Task LoadExpenseTypes()
        {
            // Skips loading when the incoming Expense already carries a type.
            if (_inputParameter.ExpenseType != null)
            {
                return;
            }
            await TryRun(async () =>
            {
                var userInfo = await _managementExpenses.GetUserInfo();
                _inputParameter.UserInfo = userInfo;
                if (userInfo != null)
                {
                    // One expense type can appear in several CollectiveExpenses entries, for
                    // example once per subtype. Distinct, with ExpenseTypeModel as the comparer,
                    // collapses them to one entry per type.
                    expenseTypes = userInfo.CollectiveExpenses
                    .Select(ce => ce.ExpenseType)
                    .Distinct(new ExpenseTypeModel())
                    .ToList();

                    // With exactly one possible type there is nothing to choose, so it is selected
                    // automatically and line creation is enabled.
                    if (expenseTypes?.Count == 1)
                    {
                        _inputParameter.ExpenseType = expenseTypes[0];
                        ExpenseType = expenseTypes[0].Name;
                        CmdCreateNewExpenseLine.RaiseCanExecuteChanged();
                    }
                }
            }, false, true);
        }

        private async Task LoadEditExpense()
        {
            await TryRun(async () =>
            {
                // A saved note must have an id, because both requests below are keyed by it.
                if (InputParameter.ExpenseId == null)
                {
                    throw new ArgumentException("Expense doesn't have a valid ID.");
                }
                var result = await _managementExpenses.GetExpense(InputParameter.ExpenseId.ToString());
                // Attachments are fetched with a second call and merged into the result before it
                // replaces InputParameter; that assignment runs the setter and fills ExpenseType.
                var attachments = (await _managementExpenses.GetAttachments(InputParameter.ExpenseId.ToString()));
                result.Adjuntos = attachments.ToList();
                InputParameter = result;
                ExpensesLines = new ObservableCollection<ExpenseLine>(InputParameter.ExpenseLines);
                ExpenseComment = result.Comentario;
                var adjuntos = result.Adjuntos;
                if (adjuntos != null && adjuntos.Any())
                {
                    // Turns each stored attachment into an AttachmentFile. Each Id is parsed with
                    // new Guid(string), which throws a FormatException if the text is not a GUID.
                    var adjuntosList = InputParameter.Adjuntos.Select(attach => AttachmentFile.FromByteArray(attach.Nombre, attach.File, new Guid(attach.Id)));
                    _attachmentsList.AddRange(adjuntosList);
                    // Marks the saved files as loaded, which IsButtonEnabled requires for notes
                    // that have attachments.
                    _areImagesLoaded = true;
                }
                await this.RaisePropertyChanged(() => AttachmentsCollection);
                await this.RaisePropertyChanged(() => IsButtonEnabled);
            }, true, true);

            // A separate step that loads the user's allowed expenses, which the line editor needs
            // for subtype lists. It runs after the expense itself because it matches the note's
            // type by Id.
            await TryRun(async () =>
            {
                var userInfo = await _managementExpenses.GetUserInfo();
                if (userInfo != null)
                {
                    InputParameter.UserInfo = userInfo;
                    expenseTypes = userInfo.CollectiveExpenses
                        .Select(ce => ce.ExpenseType)
                    .ToList();

                    // Replaces the note's type with the matching instance from the user's
                    // CollectiveExpenses when one exists, keeping the original if none matches by
                    // Id.
                    var currExpenseType = _inputParameter.UserInfo.CollectiveExpenses.FirstOrDefault(cl => cl.ExpenseType.Id == _inputParameter.ExpenseType.Id)?.ExpenseType ?? _inputParameter.ExpenseType;
                    _inputParameter.ExpenseType = currExpenseType;
                }
            }, true, true);
        }

        private async Task DoAddAttachment()
        {
            // Counts only real files, not the placeholder. With the default MaxFiles of 5, a sixth
            // file is refused here.
            if(AttachmentsCollection.Count(a => a.Name != "AddButton") == MaxFiles)
            {
                return;
            }
            // Permission results are stored on the file service before its picker alert opens; the
            // alert then calls back into PickPhoto, TakePhoto or PickFile.
            _fileService.PhotoStatus = await _permissionsService.RequestPermission(new Permissions.Photos());
            _fileService.StorageStatus = await _permissionsService.RequestPermission(new Permissions.StorageRead());
            await _fileService.ShowAlert(PickPhoto, TakePhoto, PickFile);
        }

        private async Task DoDeleteAttachment(AttachmentFile imageInfo)
        {
            _attachmentsList.Remove(imageInfo);
            // Re-sorts and rebinds after removal so the placeholder stays first.
            var attachmentList = _attachmentsList.OrderByDescending(a => a.CreatedDay).ToList();
            AttachmentsCollection = new ObservableCollection<AttachmentFile>(attachmentList);
            await this.RaisePropertyChanged(() => AddAttachmentsEnabled);
        }

        private void PickPhoto()
        {
            // The pick runs inside BeginInvokeOnMainThread, so the collection rebuild and property
            // notifications in AddImageToAttachmentsList happen on the UI thread.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await TryLoadAttachment(async () =>
                {
                    var attachmentFile = await _fileService.PickPhoto();
                    await AddImageToAttachmentsList(attachmentFile);
                }, false);
            });
        }

        private void PickFile()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await TryLoadAttachment(async () =>
                {
                    var attachmentFile = await _fileService.PickFile();
                    await AddImageToAttachmentsList(attachmentFile);
                }, false);
            });
        }

        private void TakePhoto()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await TryLoadAttachment(async () =>
                {
                    var attachmentFile = await _fileService.TakePhoto();
                    await AddImageToAttachmentsList(attachmentFile);
                }, false);
            });
        }

        private async Task AddImageToAttachmentsList(AttachmentFile imageInfo)
        {
            // A null result from the file service leaves the attachments unchanged.
            if (imageInfo == null)
            {
                return;
            }

            // Any missing-attachment error is cleared as soon as a file is added.
            ImageError = string.Empty;
            _attachmentsList.Add(imageInfo);
            var attachmentList = _attachmentsList.OrderByDescending(a => a.CreatedDay).ToList();
            AttachmentsCollection = new ObservableCollection<AttachmentFile>(attachmentList);
            await this.RaisePropertyChanged(() => AddAttachmentsEnabled);
        }

        private async Task DoEditItemSelected(ExpenseLine expense)
        {
            // Fills the line's lookup lists before opening the editor. CollectiveExpenseTypes is
            // filtered by the line's own ExpenseTypeId, while the subtype lists use the note's
            // type.
            expense.CollectiveExpenseTypes = InputParameter.UserInfo.CollectiveExpenses.Where(ex => ex.ExpenseType.Id == expense.ExpenseTypeId).ToList();
            expense.SubTypesAvailables = _inputParameter.UserInfo.CollectiveExpenses.Where(cl => cl.ExpenseType.Id == _inputParameter.ExpenseType.Id && cl.ExpenseSubType != null).Select(ex => ex.ExpenseSubType).ToList();
            expense.GeneralCollectiveExpenseType = _inputParameter.UserInfo.CollectiveExpenses.Where(cl => cl.ExpenseType.Id == _inputParameter.ExpenseType.Id && cl.ExpenseSubType == null).FirstOrDefault();
            var expenseLine = await _navigationService.Navigate<ExpensesLineViewModel, ExpenseLine, ExpenseLine>(expense);
            // A null result means the editor returned nothing, and the lists are left as they are.
            if (expenseLine == null)
            {
                return;
            }
            // The returned line is only checked for null. The note's line list and a fresh
            // ObservableCollection are rebuilt from the current ExpensesLines so the list view
            // rebinds and shows the edited item.
            InputParameter.ExpenseLines = new List<ExpenseLine>(ExpensesLines);
            ExpensesLines = new ObservableCollection<ExpenseLine>(ExpensesLines);
            RaisePropertiesChanged(nameof(ExpensesLines), nameof(ExpenseLinesListIsEmpty));
        }

        private async Task DoCreateNewLine()
        {
            // Opens the line editor with a line prefilled with the note's type, the subtypes the
            // user may claim under it, and the general entry (the one with no subtype).
            var expenseLine = await _navigationService.Navigate<ExpensesLineViewModel, ExpenseLine, ExpenseLine>(
                new ExpenseLine()
                {
                    ExpenseType = _inputParameter.ExpenseType,
                    ExpenseTypeId = _inputParameter.ExpenseType.Id,
                    SubTypesAvailables = _inputParameter.UserInfo.CollectiveExpenses
                    .Where(cl => cl.ExpenseType.Id == _inputParameter.ExpenseType.Id && cl.ExpenseSubType != null)
                    .Select(ex => ex.ExpenseSubType)
                    .ToList(),
                    GeneralCollectiveExpenseType = _inputParameter.UserInfo.CollectiveExpenses.Where(cl => cl.ExpenseType.Id == _inputParameter.ExpenseType.Id && cl.ExpenseSubType == null).FirstOrDefault(),
                    CollectiveExpenseTypes = _inputParameter.UserInfo.CollectiveExpenses.Where(ex => ex.ExpenseType.Id == _inputParameter.ExpenseType.Id).ToList()
                });
            if (expenseLine != null)
            {
                if (ExpensesLines == null)
                {
                    ExpensesLines = new ObservableCollection<ExpenseLine>();
                }
                ExpensesLines.Add(expenseLine);
            }

            // Runs even when the editor returned nothing. Syncing the lines into the Expense and
            // calling CheckExpenseCommand locks the type selector once the first line exists.
            InputParameter.ExpenseLines = ExpensesLines.ToList();
            CheckExpenseCommand();
            RaisePropertiesChanged(nameof(ExpensesLines), nameof(ExpenseLinesListIsEmpty), nameof(IsButtonEnabled), nameof(AddAttachmentsEnabled));
        }

        private bool CheckAttachmentsValidation()
        {
            // Collects the user's expense entries used by any line, matching type Id and subtype
            // Id. A line with no subtype matches the entry whose subtype is also null.
            var selectedCosts = _inputParameter.UserInfo.CollectiveExpenses
                .Where(col =>
                    InputParameter.ExpenseLines.Any(ex => ex.ExpenseType.Id == col.ExpenseType.Id && ex.ExpenseSubType?.Id == col.ExpenseSubType?.Id));
            // Passes unless one of those types has NeedAttachment set. For example, a line of type
            // A with A.NeedAttachment true and an empty Adjuntos list returns false.
            return !selectedCosts.Any(c => c.ExpenseType.NeedAttachment) || (InputParameter.Adjuntos != null && InputParameter.Adjuntos.Any());
        }

        private void DoDeleteItemSelected(ExpenseLine expensesToDelete)
        {
            ExpensesLines.Remove(expensesToDelete);
            // Keeps the Expense's line list in step with the visible collection after removal.
            InputParameter.ExpenseLines = ExpensesLines.ToList();
            RaisePropertiesChanged(nameof(ExpensesLines), nameof(ExpenseLinesListIsEmpty), nameof(IsButtonEnabled), nameof(AddAttachmentsEnabled));
        }

        private async Task DoSendExpenseNote()
        {
            // Sending saves with Pending status, and saving a draft uses Draft; both share
            // SaveExpenseNote.
            await SaveExpenseNote(ExpenseStatus.Pending);
        }

        private async Task DoSaveDraftExpenseNote()
        {
            await SaveExpenseNote(ExpenseStatus.Draft);
        }

        private async Task SaveExpenseNote(ExpenseStatus expenseStatus)
        {
            if (IsBusy || !CanPerformApiOperation())
            {
                return;
            }
            await base.TryRun(async () =>
            {
                LoadingText = AppResources.Loading_Saving_Request;
                // Must run before the validation below, because CheckAttachmentsValidation reads
                // the Adjuntos list that this call fills.
                AddPhotosToExpenses();
                if (!CheckAttachmentsValidation())
                {
                    ImageError = AppResources.Expenses_Note_Has_No_Image;
                    // Stops the save and shows the error; the note keeps its previous status.
                    return;
                }

                _inputParameter.Estado = expenseStatus;
                if (!IsNewExpense)
                {
                    // Only saved notes have their total recalculated from the line costs here.
                    _inputParameter.Importe = _inputParameter.ExpenseLines.Sum(e => e.Cost);
                }

                // Fetches user info if neither load step has set it.
                if (_inputParameter.UserInfo == null) 
                {
                    var userInfo = await _managementExpenses.GetUserInfo();
                    _inputParameter.UserInfo = userInfo;
                }

                _inputParameter.Comentario = ExpenseComment;
                // The note's date is set to the moment it is saved.
                _inputParameter.Fecha = DateTime.Now;

                Expense expenseEdited = null;
                try
                {
                    if (IsNewExpense)
                    {
                        await _managementExpenses.SaveExpense(_inputParameter);
                        expenseEdited = _inputParameter;
                    }
                    else
                    {
                        await _managementExpenses.RelaunchNotaGasto(_inputParameter);
                        // After a relaunch the note is fetched again, so the analytics below and
                        // the closing result use the stored version.
                        expenseEdited = await _managementExpenses.GetExpense(_inputParameter.ExpenseId.ToString());
                    }
                }
                catch (HttpClientApiException e)
                {
                    // Error 412 (PreconditionFailed)
                    if (e.StatusCode == HttpStatusCode.PreconditionFailed)
                    {
                        _messageService.ShowAlert(AppResources.Expenses_Error_PreConditionFailed);
                        return;
                    }

                    throw e;
                }

                // Shows the confirmation page, then closes this view model with the saved note as
                // its result.
                await _navigationService.Navigate<ExpensesConfirmationViewModel>();
                await ReturnExpenseCreatedOrUpdated(expenseEdited);

                try
                {
                    // Analytics are sent on a background task, and any failure is only written to
                    // the console so it cannot undo a save that already succeeded.
                    await Task.Run(() =>
                    {
                        _managementStaffAnalytics.TrackExpensesRequests(
                            expenseEdited.EmployeeName,
                            expenseEdited.Fecha ?? DateTime.Now,
                            expenseEdited.Estado.ToString(),
                            expenseEdited.Numero,
                            string.Empty,
                            string.Empty,
                            expenseEdited.Base?.BaseName ?? string.Empty,
                            expenseEdited.Importe.GetValueOrDefault(),
                            expenseEdited.EmployeeCIF);
                    }).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
            }, hasBusy: false);
        }

        private void AddPhotosToExpenses()
        {
            // Clears any earlier missing-attachment message before the attachments are collected
            // again.
            if (!string.IsNullOrWhiteSpace(ImageError))
            {
                ImageError = string.Empty;
            }

            // Rebuilds Adjuntos from scratch each save, so removed files are dropped. It requires
            // InputParameter.Adjuntos to be non-null.
            InputParameter.Adjuntos.Clear();
            var attachments = _attachmentsCollection
                .Where(f => f.Name != attachmentFirstButton.Name);
            if (!attachments.Any())
            {
                return;
            }
            foreach(var f in attachments)
            {
                InputParameter.Adjuntos.Add(new AdjuntoModel
                {
                    Id = f.Id.ToString(),
                    File = f.ByteArray,
                    Size = f.ByteArray.Length,
                    Nombre = f.Name
                });
            }
        }

        private async Task DoSelectType()
        {
            // Builds the pick list from expenseTypes, so one of the load methods must have filled
            // it first.
            var items = new List<ListItem>();
            foreach (var type in expenseTypes)
            {
                var listItem = new ListItem
                {
                    Value = type,
                    Caption = type.Name
                };
                items.Add(listItem);
            }

            var input = new InputParameter
            {
                ItemList = items,
                Title = AppResources.Expenses_Base_Type,
                MaxSelectedItems = 1,
            };
            // Opens the shared selection page limited to one choice; a null result or no selected
            // item leaves the current type unchanged.
            var result = await _navigationService.Navigate<Gardaria.Employee.MVVM.ViewModels.SelectionViewModel, InputParameter, List<ListItem>>(input);

            var item = result?.FirstOrDefault(x => x.IsSelected);
            if (item == null) return;

            // Stores the chosen type, shows its caption, and refreshes the commands that depend on
            // having a type.
            if (item.Value is ExpenseTypeModel expenseType && expenseType != null)
            {
                _inputParameter.ExpenseType = expenseType;
                ExpenseType = item.Caption;
                CmdCreateNewExpenseLine.RaiseCanExecuteChanged();
                CheckExpenseCommand();
            }
        }

        private void CheckExpenseCommand()
        {
            // IsLabel turns on once a type name is set.
            IsLabel = ExpenseType != null;
            // While the note has lines, the type cannot change: the selector command is removed
            // and base editing is turned off. With no lines, a fresh selector command is created.
            if (_inputParameter.ExpenseLines != null && _inputParameter.ExpenseLines.Count > 0)
            {
                _cmdDoSelectType = null;
                IsBaseEditable = false;
            }
            else
            {
                _cmdDoSelectType = new Lazy<IMvxAsyncCommand>(() => new MvxAsyncCommand(DoSelectType));
                IsBaseEditable = true;
            }
            RaisePropertiesChanged(new[] { nameof(CmdDoSelectExpenseType), nameof(IsNewLineButtonEnabled) });
        }

        private async Task<bool> ReturnExpenseCreatedOrUpdated(Expense expense)
        {
            // Closes this view model through the navigation service and passes the expense, or
            // null, back to the caller awaiting the navigation result.
            return await _navigationService.Close(this, expense);
        }
    }
}
