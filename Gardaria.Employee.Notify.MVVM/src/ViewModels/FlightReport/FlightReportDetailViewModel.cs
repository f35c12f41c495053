/*
 * Drives the detail page of a flight report. The report entity arrives through Prepare, or is read
 * locally by the identity given to Init. From the locally stored question sections it builds
 * departure and arrival facility models and a departure-delay model, then restores the saved
 * answers into them. Sending validates the changed sections, maps them back onto the entity, asks
 * for confirmation, checks the server for conflicts and sends; it saves locally instead when
 * offline or when sending fails. Conflicts found on load let the user revert the conflicting
 * sections or approve them and resend. While the view is shown, a notification message reloads the
 * report or closes the page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using Gardaria.Employee.MVVM.Services;
using Gardaria.Employee.MVVM.ViewModels.Base.New;
using Gardaria.Employee.Notify.BL.IManagement;
using Gardaria.Employee.Notify.Entities.DataModel.FlightReport;
using Gardaria.Employee.Notify.MVVM.Models.FlightReportModels;
using Gardaria.Employee.Notify.MVVM.Models.FlightReportModels.Mapper;
using Gardaria.Employee.Services;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Services.Models;
using WelsaLin.CrossCutting;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.FlightReport.ValueObject.Questions;
using WelsaLin.UseCases.FlightReport.Questions;
using Xamarin.Forms;
using AppResources = Gardaria.Employee.Notify.Resources.AppResources;
using FlightReportFacility = Gardaria.Employee.Notify.MVVM.Models.FlightReportModels.FlightReportFacility;
using FlightReportDelay = Gardaria.Employee.Notify.MVVM.Models.FlightReportModels.FlightReportDelay;
using FlightReportFacilityQuestion = Gardaria.Employee.Notify.MVVM.Models.FlightReportModels.FlightReportFacilityQuestion;

namespace Gardaria.Employee.Notify.MVVM.ViewModels.FlightReport
{
    /// <summary>
    /// Receives the report entity as its navigation parameter through
    /// IMvxViewModel&lt;T&gt;.Prepare, and gets the OnResume and OnSleep hooks from
    /// ILiveCycleExtendedViewModel.
    /// </summary>
    public class FlightReportDetailViewModel : BaseViewModel, IMvxViewModel<Notify.Entities.DataModel.FlightReport.FlightReport>, ILiveCycleExtendedViewModel
    {
        /// <summary>
        /// Bound to the collapsible flight section; Send and SaveReportAsync set it to true after a
        /// successful send or save.
        /// </summary>
        private bool _isFlightSectionCollapsed;
        /// <summary>
        /// Page-level change flag; OnChange derives it from the three section models plus the
        /// entity's SavedIncompleted flag, and InitializeReportAsync resets it from that flag
        /// alone.
        /// </summary>
        private bool _hasChanges;

        private readonly IManagementFlightReport _managementFlightReport;
        private readonly IMessagingCenterService _messaging;
        private readonly GetFlightReportQuestionsFromLocalApplicationService _getFlightReportQuestionsFromLocal;

        /// <summary>
        /// Current report entity; replaced by the send result, by the local reload in OnResume and
        /// by the notification reload.
        /// </summary>
        private Notify.Entities.DataModel.FlightReport.FlightReport _flightReport;
        private FlightReportFacility _arrivalFacility;
        private FlightReportFacility _departureFacility;
        private FlightReportDelay _departureDelay;
        /// <summary>
        /// Set the first time ShowConflictsMessage runs and never cleared here, so from then on
        /// OnResume skips its reload for the life of this view model.
        /// </summary>
        private bool _conflictsNotified;
        /// <summary>
        /// Report identity received through Init; used to read the report locally whenever no
        /// entity was passed in.
        /// </summary>
        private string _id;
        /// <summary>
        /// Clone of the entity taken in InitializeReportAsync before the section models are built;
        /// IsCurrentReportEqualsToSaved compares the user's edits against it.
        /// </summary>
        private Notify.Entities.DataModel.FlightReport.FlightReport _flightReportOrigin;

        public bool IsFlightSectionCollapsed
        {
            get => _isFlightSectionCollapsed;
            set => SetProperty(ref _isFlightSectionCollapsed, value);
        }

        /// <summary>
        /// The setter raises the change notification without an equality check, so reassigning the
        /// same instance still notifies bindings.
        /// </summary>
        public Notify.Entities.DataModel.FlightReport.FlightReport FlightReport
        {
            get => _flightReport;
            set
            {
                _flightReport = value;
                RaisePropertyChanged();
            }
        }

        public FlightReportFacility ArrivalFacility
        {
            get => _arrivalFacility;
            set => SetProperty(ref _arrivalFacility, value);
        }

        public FlightReportFacility DepartureFacility
        {
            get => _departureFacility;
            set => SetProperty(ref _departureFacility, value);
        }

        public FlightReportDelay DepartureDelay
        {
            get => _departureDelay;
            set => SetProperty(ref _departureDelay, value);
        }

        public bool HasChanges
        {
            get => _hasChanges;
            set => SetProperty(ref _hasChanges, value);
        }

        /// <summary>
        /// Each getter call creates a new MvxCommand instance.
        /// </summary>
        public IMvxCommand SendReportCommand => new MvxCommand(ValidateAndSend);
        public IMvxCommand CmdBack => new MvxCommand(OnBackPressed);
        public IMvxCommand OnChangeCommand => new MvxCommand(OnChange);

        public FlightReportDetailViewModel(IManagementFlightReport managementFlightReport, GetFlightReportQuestionsFromLocalApplicationService getFlightReportQuestionsFromLocal, IMessagingCenterService messaging)
        {
            _managementFlightReport = managementFlightReport;
            _getFlightReportQuestionsFromLocal = getFlightReportQuestionsFromLocal;
            _messaging = messaging;
        }

        /// <summary>
        /// MvvmCross calls Prepare before this method, so a passed entity is used as is; only when
        /// none was passed is the report read from local storage by _id. InitializeReportAsync then
        /// reads FlightReport without a null check.
        /// </summary>
        public override async Task InitializeAsync()
        {
            BusyText = AppResources.Loading_Wait_Moment;
            IsBusy = true;

            if (FlightReport == null)
            {
                FlightReport = await _managementFlightReport.GetFromLocalByReportIdentityAsync(_id);
            }

            await InitializeReportAsync();

            IsBusy = false;
        }

        public void Prepare(Notify.Entities.DataModel.FlightReport.FlightReport parameter)
        {
            FlightReport = parameter;
        }

        public void Init(string id)
        {
            _id = id;
        }

        /// <summary>
        /// The subscription exists only while the view is visible; notifications sent while it is
        /// hidden are not processed here. Messages are matched by sender type
        /// ManagementFlightReport and by this message name.
        /// </summary>
        public override void ViewAppeared()
        {
            _messaging.Subscribe<BL.Management.ManagementFlightReport>(this, "NotificationRecieved",
                async sender => { await ReportStatusChangeOnNotificationRecived(); });
        }

        /// <summary>
        /// Must use the same sender type and message name as the Subscribe call, or the handler
        /// stays registered.
        /// </summary>
        public override void ViewDisappeared()
        {
            _messaging.Unsubscribe<BL.Management.ManagementFlightReport>(this, "NotificationRecieved");
        }

        /// <summary>
        /// When the app resumes, an early return keeps the in-memory edits if conflicts were
        /// already shown or any section has changes. Otherwise the local copy is re-read and the
        /// models are rebuilt only when that copy has conflicts. The non-short-circuit | reads
        /// every operand, so all three section models must already exist.
        /// </summary>
        public async void OnResume()
        {
            if (_conflictsNotified | DepartureFacility.HasChanges | DepartureDelay.HasChanges | ArrivalFacility.HasChanges)
            {
                // Hay cambios, seguir editando
                return;
            }

            IsBusy = true;
            try
            {
                // Looks up by entity Id when a report is already loaded, otherwise by the identity
                // string from Init.
                var localFlightReport = FlightReport != null
                    ? await _managementFlightReport.GetFromLocalAsync(FlightReport.Id)
                    : await _managementFlightReport.GetFromLocalByReportIdentityAsync(_id);

                if (localFlightReport == null)
                {
                    return;
                }

                // Reloading a conflicted copy runs InitializeReportAsync, which then shows
                // ShowConflictsMessage.
                if (localFlightReport.HasConflicts)
                {
                    ReloadAndInitialize(localFlightReport);
                }
            }
            catch (Exception ex)
            {
                // Any failure becomes a generic error snack plus a traced stack trace; the finally
                // block clears IsBusy on every path, including the early return for a missing
                // local copy.
                SnackBarService.ShowSnack(AppResources.SnackBar_Generic_Error, null, null, null,
                    Color.FromRgb(210, 70, 12), 12, 51, 20, 20, 20);
                System.Diagnostics.Trace.WriteLine(ex.StackTrace);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Starts InitializeReportAsync without awaiting it, so the caller continues, and OnResume
        /// clears IsBusy, while the models are still being rebuilt.
        /// </summary>
        private void ReloadAndInitialize(Notify.Entities.DataModel.FlightReport.FlightReport localFlightReport)
        {
            FlightReport = localFlightReport;
            InitializeReportAsync().ConfigureAwait(false);
        }

        public void OnSleep()
        {
        }

        /// <summary>
        /// Online path: stamp the entity, strip incomplete data, send, then adopt the server's
        /// returned entity and rebuild the models so the new baselines match what was sent. A
        /// failed result or an exception falls back to a local save. Offline goes straight to the
        /// local save, which shows the save snack.
        /// </summary>
        public async Task Send()
        {
            if (ConnectionService.IsConnected())
            {
                IsBusy = true;
                try
                {
                    FlightReport.UpdateOn = DateTime.UtcNow;
                    // Clears incomplete-save state before sending; SaveReportAsync does the same
                    // before storing locally.
                    FlightReport.RemovePossibleIncomplete();

                    var sendResult = await _managementFlightReport.SendAsync(FlightReport);

                    if (!sendResult.IsSuccess)
                    {
                        // SaveReportAsync already sets IsBusy to false; the explicit reset below
                        // repeats it before the early return.
                        await SaveReportAsync();

                        System.Diagnostics.Trace.WriteLine(sendResult.Errors.AsStringBuilder(false));

                        IsBusy = false;
                        return;
                    }

                    // StartCronIfNeededAndForget is only started when the returned entity reports
                    // changes, and it is not awaited.
                    if (sendResult.Data.HasChanges)
                    {
                        _managementFlightReport.StartCronIfNeededAndForget();
                    }

                    // The returned entity replaces the local one, so any fields the server changed
                    // are what the rebuilt models show.
                    FlightReport = sendResult.Data;
                    IsFlightSectionCollapsed = true;
                    await InitializeReportAsync();

                    SnackBarService.ShowSnack(AppResources.FlightReportDetail_Detail_Sent);
                }
                catch (Exception e)
                {
                    // An exception thrown during send or re-initialisation also ends in a local
                    // save.
                    await SaveReportAsync();
                    System.Diagnostics.Trace.WriteLine(e.StackTrace);
                }


                IsBusy = false;
            }
            else
            {
                await SaveReportAsync();
            }
        }

        /// <summary>
        /// Two paths depending on whether the signed-in crew member is the pilot in command. For
        /// any other crew member, an alert lists the conflicts and the conflicting sections are
        /// reverted and saved right away, without waiting for the alert to close. The pilot in
        /// command chooses between back (revert and save) and confirm (approve and send).
        /// </summary>
        public void ShowConflictsMessage()
        {
            _conflictsNotified = true;

            if (User.CrewData.CrewId != FlightReport.PilotInComandCrewId)
            {
                MessageService.ShowTitleImageAlert(
                    string.Format(AppResources.FlightReportDetail_User_Not_Pilot_In_Command_Conflict_Title,
                        FlightReport.PilotInComandCrewId),
                    FlightReport.GetReportConflicts(User),
                    AppResources.DisplayAlert_Default_Button_OK,
                    null).ConfigureAwait(false);

                GetBackReportAndSave();

                return;
            }

            // The conflict text is followed by a closing paragraph; the Remove call then drops the
            // final character of the line terminator that AppendLine added.
            var textConflict = new StringBuilder(FlightReport.GetReportConflicts(User));

            textConflict.AppendLine(AppResources.FlightReportDetail_User_Pilot_In_Command_Conflict_Desc_End);

            textConflict.Remove(textConflict.Length - 1, 1);

            // The title combines flight number and leg code by plain concatenation, e.g. "123" and
            // "A" give "123A".
            MessageService.ShowConfirmationImage(string.Format(AppResources.FlightReportDetail_User_Pilot_In_Command_Conflict_Title,
                FlightReport.FlightNumber + FlightReport.LegCode),
                textConflict.ToString(),
                Gardaria.Employee.Resources.AppResources.Dialog_BackButton,
                GetBackReportAndSave,
                Gardaria.Employee.Resources.AppResources.Dialog_ConfirmButton,
                ConfirmConflictsAndSend).ConfigureAwait(false);
        }

        /// <summary>
        /// Shows the conflict dialog first if needed, loads the question sections, clones the
        /// entity as the comparison origin, then builds all three models inside Task.Run. The clone
        /// is taken before the models exist, so it reflects the entity exactly as loaded, sent or
        /// saved.
        /// </summary>
        private async Task InitializeReportAsync()
        {
            if (FlightReport.HasConflicts)
            {
                ShowConflictsMessage();
            }

            // questionsResult.Data is used without checking success; it supplies the departure and
            // arrival sections and the delay categories.
            var questionsResult = await _getFlightReportQuestionsFromLocal.ExecuteAsync();
            var flightReportFacilitySections = questionsResult.Data;

            _flightReportOrigin = FlightReport.Clone();

            // The models are built and the bound properties are assigned on a thread-pool thread.
            await Task.Run(() =>
            {


                var departureFacility = new FlightReportFacility(FlightReport.FacilityDeparture,
                    FlightReport.PilotInComandCrewId, User.CrewData.CrewId,
                    flightReportFacilitySections.DepartureSection.GetSectionFromEntity());
                var arrivalFacility = new FlightReportFacility(FlightReport.FacilityArrival,
                    FlightReport.PilotInComandCrewId,
                    User.CrewData.CrewId, flightReportFacilitySections.ArrivalSection.GetSectionFromEntity());
                // The delay model also receives the report and this view model.
                var departureDelay = new FlightReportDelay(FlightReport.DepartureDelay, User.CrewData.CrewId,
                    flightReportFacilitySections.Categories, FlightReport, this);

                FillQuestions(departureFacility, FlightReport.FacilityDeparture);
                FillQuestions(arrivalFacility, FlightReport.FacilityArrival);

                // Baselines taken after FillQuestions so answers restored from storage do not
                // count as user changes, and before the page is handed the sections, whose
                // controls report each change against them.
                departureFacility.SaveCurrentState();
                arrivalFacility.SaveCurrentState();
                departureDelay.SaveCurrentState();
                DepartureFacility = departureFacility;
                ArrivalFacility = arrivalFacility;
                DepartureDelay = departureDelay;

                // A report previously saved as incomplete counts as changed right away, so it can
                // still be sent without further edits.
                HasChanges = FlightReport.SavedIncompleted;
            });
        }

        /// <summary>
        /// Only the sections flagged HasConflicts are replaced by their BackFlightReport
        /// counterparts; sections without conflicts keep the local edits. The save runs without a
        /// snack and without being awaited, and it rebuilds the models through
        /// InitializeReportAsync.
        /// </summary>
        private void GetBackReportAndSave()
        {
            if (FlightReport.FacilityArrival.HasConflicts)
            {
                FlightReport.FacilityArrival = FlightReport.BackFlightReport.FacilityArrival;
            }
            if (FlightReport.FacilityDeparture.HasConflicts)
            {
                FlightReport.FacilityDeparture = FlightReport.BackFlightReport.FacilityDeparture;
            }
            if (FlightReport.DepartureDelay.HasConflicts)
            {
                FlightReport.DepartureDelay = FlightReport.BackFlightReport.DepartureDelay;
            }

            SaveReportAsync(false).ConfigureAwait(false);
        }

        /// <summary>
        /// The approval flag is set before Send so that it travels with the entity being sent.
        /// </summary>
        private void ConfirmConflictsAndSend()
        {
            FlightReport.ConflictsApprovedByUser = true;

            Send().ConfigureAwait(false);
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so a section counts as valid without validation only
        /// when it has neither changes nor an incomplete-save flag. For example, HasChanges false
        /// with SavedIncompleted true still runs Validate().
        /// </summary>
        private void ValidateAndSend()
        {
            var isValidDepartureFacility = !DepartureFacility.HasChanges && !DepartureFacility.SavedIncompleted || DepartureFacility.Validate();
            var isValidArrivalFacility = !ArrivalFacility.HasChanges && !ArrivalFacility.SavedIncompleted || ArrivalFacility.Validate();
            var isValidDelay = !DepartureDelay.HasChanges && !DepartureDelay.SavedIncompleted || DepartureDelay.Validate();

            // The total-delay check works apart from isValidDelay. It marks every delay time
            // invalid and shows an alert but does not return; the send is stopped only if one of
            // the three validity flags is false.
            if (!DepartureDelay.IsTotalTimeValid)
            {
                MessageService.ShowImageAlert(string.Format(
                        AppResources.FlightReportDetail_Error_Max_Time,
                        DepartureDelay.TotalDelay.Value.TotalMinutes),
                    AppResources.FlightReportDetail_Delay_Check);
                foreach (var delay in DepartureDelay.Delays)
                {
                    delay.DelayTime.IsValid = false;
                    delay.DelayTime.Errors = AppResources.Validation_Error_Incorrect_Time.Yield().ToList();
                }
            }

            if (!isValidDepartureFacility || !isValidArrivalFacility || !isValidDelay)
            {
                SnackBarService.ShowSnack(AppResources.Reports_Validation_Error_Message_Generic, null, null, null,
                    Color.FromRgb(210, 70, 12), 12, 51, 20, 20, 20);

                return;
            }

            // Only changed sections are copied back; an unchanged section that was saved
            // incomplete already holds its answers in the entity.
            if (DepartureFacility.HasChanges && isValidDepartureFacility)
            {
                MapFacility(DepartureFacility, FlightReport.FacilityDeparture);
            }

            if (ArrivalFacility.HasChanges && isValidArrivalFacility)
            {
                MapFacility(ArrivalFacility, FlightReport.FacilityArrival);
            }

            if (DepartureDelay.HasChanges && isValidDelay)
            {
                MapDelay(DepartureDelay, FlightReport.DepartureDelay);
            }

            // default(DateTime) marks a timestamp that was never set; existing values are kept
            // here, and Send overwrites UpdateOn anyway.
            if (FlightReport.CreatedOn == default(DateTime)) FlightReport.CreatedOn = DateTime.UtcNow;
            if (FlightReport.UpdateOn == default(DateTime)) FlightReport.UpdateOn = DateTime.UtcNow;

            SendReport();
        }

        /// <summary>
        /// Both branches show the same confirmation listing the affected sections. Back marks the
        /// page as changed again. Confirm saves locally when offline, or checks for conflicts and
        /// sends when online. The try/catch only covers showing the dialog, not the confirm
        /// callbacks, which run later.
        /// </summary>
        private void SendReport()
        {
            if (!ConnectionService.IsConnected())
            {
                MessageService.ShowConfirmation(AppResources.FlightReportDetail_Check_Before_Send,
                    GetSectionChanges(),
                    Gardaria.Employee.Resources.AppResources.Dialog_BackButton,
                    () => { HasChanges = true; },
                    Gardaria.Employee.Resources.AppResources.Dialog_ConfirmButton,
                    () => { SaveReportAsync().ConfigureAwait(false); });

                return;
            }

            try
            {
                MessageService.ShowConfirmation(AppResources.FlightReportDetail_Check_Before_Send, GetSectionChanges(),
                    Gardaria.Employee.Resources.AppResources.Dialog_BackButton,
                    () => { HasChanges = true; },
                    Gardaria.Employee.Resources.AppResources.Dialog_ConfirmButton,
                    CheckConflictsAndSend);
            }
            catch (Exception)
            {
                SaveReportAsync().ConfigureAwait(false);
            }
        }

        /// <summary>
        /// async void handler for the confirm button. The server conflict check for the current
        /// entity finishes before Send starts, and IsBusy is cleared only after both.
        /// </summary>
        private async void CheckConflictsAndSend()
        {
            IsBusy = true;
            await _managementFlightReport.TryToGetReportFromApiAndCheckIfHasConflictsAsync(FlightReport);
            await Send();

            IsBusy = false;
        }

        /// <summary>
        /// Persists the entity locally, starts the cron call, clears the change flag and rebuilds
        /// the models so that the new baselines match the stored state. GetBackReportAndSave passes
        /// false to suppress the snack.
        /// </summary>
        private async Task SaveReportAsync(bool showSnack = true)
        {
            FlightReport.UpdateOn = DateTime.UtcNow;
            FlightReport.RemovePossibleIncomplete();
            await _managementFlightReport.UpdateAsync(FlightReport, User);
            _managementFlightReport.StartCronIfNeededAndForget();
            IsFlightSectionCollapsed = true;
            IsBusy = false;

            HasChanges = false;
            // The entity was changed in place rather than reassigned, so bindings are notified
            // explicitly.
            await RaisePropertyChanged(() => FlightReport);
            await InitializeReportAsync();

            if (!showSnack)
            {
                return;
            }

            SnackBarService.ShowSnack(AppResources.FlightReportDetail_Detail_Save);
        }

        /// <summary>
        /// Copies a facility model's flags, structured answers and free answers onto the entity,
        /// and stamps it with the current user's crew id.
        /// </summary>
        private void MapFacility(FlightReportFacility facilityModel, Notify.Entities.DataModel.FlightReport.FlightReportFacility facilityEntity)
        {
            facilityEntity.HasChanges = facilityModel.HasChanges;
            facilityEntity.SavedIncompleted = facilityModel.SavedIncompleted;
            facilityEntity.Answers = facilityModel.GetEntityAnswers();
            facilityEntity.FreeAnswers = facilityModel.GetEntityFreeAnswers();
            facilityEntity.CrewId = User.CrewData.CrewId;
        }

        /// <summary>
        /// Same mapping for the delay section; the comment is trimmed, and a null comment stays
        /// null.
        /// </summary>
        private void MapDelay(FlightReportDelay departureDelayModel, Notify.Entities.DataModel.FlightReport.FlightReportDelay departureDelayEntity)
        {
            departureDelayEntity.HasChanges = departureDelayModel.HasChanges;
            departureDelayEntity.UsersInformDelay = departureDelayModel.UsersInformDelay;
            departureDelayEntity.SavedIncompleted = departureDelayModel.SavedIncompleted;
            departureDelayEntity.CrewId = User.CrewData.CrewId;
            departureDelayEntity.DelayAnswers = departureDelayModel.GetDelayAnswers();
            departureDelayEntity.Comment = departureDelayModel.Comment?.Trim();
        }

        /// <summary>
        /// Restores stored answers into a freshly built facility model, only for entities marked
        /// IsCompleted. The sector answer is applied first and SectorSelected is called, and only
        /// after that is CurrentSections read; if it is still null, restoring stops there.
        /// </summary>
        private static void FillQuestions(FlightReportFacility facilityModel, Notify.Entities.DataModel.FlightReport.FlightReportFacility facilityEntity)
        {
            if (!facilityEntity.IsCompleted) return;

            var answerSector = facilityEntity.Answers.FirstOrDefault(a =>
                a.QuestionId == facilityModel.Section.SectorQuestion.QuestionId);

            if (answerSector != null)
            {
                var answerPossible = facilityModel.Section.SectorQuestion.PossibleAnswers.FirstOrDefault(a =>
                    a.AnswerId == answerSector.AnswerId);

                facilityModel.Section.SectorQuestion.Id = answerSector.Id;
                answerPossible.IsSelected = true;
                facilityModel.Section.SectorAnswer.Value = answerPossible;

                facilityModel.Section.SectorSelected();
            }

            if (facilityModel.Section.CurrentSections == null) return;

            // Stored answers are matched by QuestionId against both the top-level questions and
            // those of the current subsections.
            var questions = new List<FlightReportFacilityQuestion>();

            questions.AddRange(facilityModel.Section.Questions);
            questions.AddRange(facilityModel.Section.CurrentSections.SelectMany(ss => ss.Questions));

            facilityEntity.Answers.ForEach(answer =>
            {
                var question = questions.FirstOrDefault(q => q.QuestionId == answer.QuestionId);

                // Copying the stored Id onto the question lets later mappings carry the same
                // answer Id.
                question.Id = answer.Id;

                // Exactly the stored answer is selected and all others are cleared;
                // OnSelectedAnswer gets null if no possible answer has the stored AnswerId.
                question.PossibleAnswers.ForEach(a =>
                    a.IsSelected = a.AnswerId == answer.AnswerId);

                question.OnSelectedAnswer(question.PossibleAnswers.FirstOrDefault(am => am.IsSelected));
            });

            // Lazy sequence of the sub-questions of the current subsection questions; free answers
            // are matched only against these, never against top-level questions.
            var subQuestions = facilityModel.Section.CurrentSections.SelectMany(sb => sb.Questions)
                .SelectMany(q => q.SubQuestions);

            // recorrer sobre los freeAnswers
            foreach (var answer in facilityEntity.FreeAnswers)
            {
                var freeQuestion = subQuestions.FirstOrDefault(sb => sb.QuestionId == answer.QuestionId);

                freeQuestion.Id = answer.Id;
                freeQuestion.QuestionId = answer.QuestionId;
                // Restores the stored numeric value into the sub-question's bound NumberValue.
                freeQuestion.NumberValue.Value = answer.NumberValue;
            }
        }

        /// <summary>
        /// OnChange runs first so the change flag is current. The page closes at once when the
        /// edits match the origin. Otherwise the user chooses between discarding and saving as
        /// incomplete; the page closes after either choice.
        /// </summary>
        private void OnBackPressed()
        {
            OnChange();

            if (IsCurrentReportEqualsToSaved())
            {
                NavigationService.Close(this);
                return;
            }

            MessageService.ShowConfirmation(AppResources.Report_SaveOrDiscardDialog_Title,
                null,
                AppResources.Report_SaveOrDiscardDialog_Discard,
                () => { NavigationService.Close(this); },
                AppResources.Report_SaveOrDiscardDialog_Save,
                async () =>
                {
                    await SaveAsIncompleteReportAsync();
                    await NavigationService.Close(this);
                });
        }

        /// <summary>
        /// A null origin (models never initialised) counts as equal, so back closes directly. The
        /// current state is built on a clone of the origin: facility answers are overwritten only
        /// when subsections exist, while the delay answers and comment are always overwritten, and
        /// the entity's Equals decides.
        /// </summary>
        private bool IsCurrentReportEqualsToSaved()
        {
            if (_flightReportOrigin == null)
            {
                return true;
            }

            var currentReport = _flightReportOrigin.Clone();

            if (ArrivalFacility.Section.CurrentSections != null)
            {

                currentReport.FacilityArrival.Answers = ArrivalFacility.GetEntityAnswers();
                currentReport.FacilityArrival.FreeAnswers = ArrivalFacility.GetEntityFreeAnswers();
            }
            if (DepartureFacility.Section.CurrentSections != null)
            {
                currentReport.FacilityDeparture.Answers = DepartureFacility.GetEntityAnswers();
                currentReport.FacilityDeparture.FreeAnswers = DepartureFacility.GetEntityFreeAnswers();
            }

            currentReport.DepartureDelay.DelayAnswers = DepartureDelay.GetDelayAnswersOrDefault();
            currentReport.DepartureDelay.Comment = DepartureDelay.Comment;

            return _flightReportOrigin.Equals(currentReport);
        }

        /// <summary>
        /// Saves without validation. Each changed section's model is flagged SavedIncompleted
        /// before mapping, so that the flag is copied onto the entity. There is no model rebuild
        /// and no cron start, because the page closes right after.
        /// </summary>
        private async Task SaveAsIncompleteReportAsync()
        {
            IsBusy = true;
            if (DepartureFacility.HasChanges)
            {
                DepartureFacility.SavedIncompleted = true;
                MapFacility(DepartureFacility, FlightReport.FacilityDeparture);
            }

            if (ArrivalFacility.HasChanges)
            {
                ArrivalFacility.SavedIncompleted = true;
                MapFacility(ArrivalFacility, FlightReport.FacilityArrival);
            }

            if (DepartureDelay.HasChanges)
            {
                DepartureDelay.SavedIncompleted = true;
                MapDelay(DepartureDelay, FlightReport.DepartureDelay);
            }

            if (FlightReport.CreatedOn == default(DateTime)) FlightReport.CreatedOn = DateTime.UtcNow;
            if (FlightReport.UpdateOn == default(DateTime)) FlightReport.UpdateOn = DateTime.UtcNow;

            await _managementFlightReport.UpdateAsync(FlightReport, User);
            IsBusy = false;
        }

        /// <summary>
        /// The non-short-circuit | makes all three CheckHasChanges calls run even after one returns
        /// true.
        /// </summary>
        private void OnChange()
        {
            HasChanges = DepartureFacility.CheckHasChanges() | ArrivalFacility.CheckHasChanges() | DepartureDelay.CheckHasChanges();

            // A report saved as incomplete keeps the page flagged as changed.
            HasChanges = HasChanges || FlightReport.SavedIncompleted;
        }

        /// <summary>
        /// Lists a section when it has changes or was saved incomplete. For example, only the
        /// arrival section changed gives the single line "- " plus the arrival text.
        /// </summary>
        private string GetSectionChanges()
        {
            var stringBuilder = new StringBuilder();

            if (DepartureFacility.HasChanges || DepartureFacility.SavedIncompleted)
                stringBuilder.AppendLine("- " + AppResources.FlightReportDetail_Departure_Facility_Conflict);

            if (ArrivalFacility.HasChanges || ArrivalFacility.SavedIncompleted)
                stringBuilder.AppendLine("- " + AppResources.FlightReportDetail_Arrival_Facility_Conflict);

            if (DepartureDelay.HasChanges || DepartureDelay.SavedIncompleted)
                stringBuilder.AppendLine("- " + AppResources.FlightReportDetail_Departure_Delay_Conflict);

            // Drops the last character of the trailing newline so the confirmation text does not
            // end with an empty line. With no section flagged the builder is empty and nothing is
            // removed.
            if (stringBuilder.Length > 0)
                stringBuilder.Remove(stringBuilder.Length - 1, 1);
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Re-reads the report by the ReportIdentity of the entity currently held. If the local
        /// copy is gone, the page closes; otherwise the models are rebuilt from the fresh copy,
        /// which discards any unsaved edits on the page.
        /// </summary>
        private async Task ReportStatusChangeOnNotificationRecived()
        {
            IsBusy = true;
            FlightReport = await _managementFlightReport.GetFromLocalByReportIdentityAsync(_flightReport.ReportIdentity);

            if (FlightReport == null)
            {
                await NavigationService.Close(this);
            }
            else
            {
                await InitializeReportAsync();
            }

            IsBusy = false;
        }
    }
}
