/*
 * Drives a simulator session report form: it builds a report model for the current user, loads the
 * trainees for a chosen date, and loads question sections for a chosen trainee. It also checks and
 * sends the finished report. The five section-collapse properties act as an accordion. Expanding
 * one collapses the others, and collapsing an open one runs that section's completeness check.
 * Grades that need detail open a dialog of sub-questions, with cancel and confirm paths that
 * restore or commit the sub-answers. Every grade change ends in SetSessionResult, which derives
 * the session result question from the other answers. InitializeAsync must run before any handler,
 * because each handler dereferences Report.
 */
using MvvmCross.Commands;
using Newtonsoft.Json;
using Plugin.Calendars.Abstractions;
using System;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.MVVM.ViewModels.Base.New;
using Gardaria.Employee.Notify.Api.Contracts;
using Gardaria.Employee.Notify.BL.IManagement;
using Gardaria.Employee.Notify.Entities.DataModel.Simulator;
using Gardaria.Employee.Notify.MVVM.Models.SimulatorModels;
using Gardaria.Employee.Notify.MVVM.Models.SimulatorModels.Mapper;
using Gardaria.Employee.Notify.MVVM.ViewModels.Procedures;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.Extensions;
using Gardaria.Employee.Services.Validation;
using WelsaLin.CrossCutting.ComponentModel;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.MVVM.ViewModels
{
    public class SimulatorReportViewModel : BaseViewModel
    {
        private readonly INotifyApiConfiguration _configuration;
        private readonly IManagementSimulatorReport _managementSimulatorReport;

        /// <summary>
        /// Holds the report model. It is replaced wholesale when question loading fails, so
        /// bindings see it through the Report property change.
        /// </summary>
        private SimulatorReportModel _report;
        /// <summary>
        /// The general section starts expanded and the other four start collapsed, so at most one
        /// section is open from the start.
        /// </summary>
        private bool _isGeneralSectionCollapsed = false;
        private bool _isCompetencesSectionCollapsed = true;
        private bool _isTrainingDescriptionSectionCollapsed = true;
        private bool _isNoticesSectionCollapsed = true;
        private bool _isRemarksAndRecomendationsSectionCollapsed = true;
        /// <summary>
        /// Starts true, so HasTrainees reports true until a date's trainee list has been fetched in
        /// OnDateChanged.
        /// </summary>
        private  bool _hasTrainees = true;

        /// <summary>
        /// Stays false until a date change completes with a non-null date.
        /// </summary>
        private bool _isTraineePickerEnabled;
        private string _loadingText;

        public bool HasTrainees
        {
            get => _hasTrainees;
            set => SetProperty(ref _hasTrainees, value);
        }

        public bool IsTraineePickerEnabled
        {
            get => _isTraineePickerEnabled;
            set => SetProperty(ref _isTraineePickerEnabled, value);
        }
        public string LoadingText
        {
             get => _loadingText;
            set => SetProperty(ref _loadingText, value);
        }

        /// <summary>
        /// Accordion setter: on an expanded-to-collapsed transition it first runs the section's
        /// completeness check, then stores the value and mirrors it onto the section model. When
        /// the section is expanded, it collapses the other four.
        /// </summary>
        public bool IsGeneralSectionCollapsed
        {
            get => _isGeneralSectionCollapsed;
            set
            {
                // Only fires when an open section closes, so setting an already collapsed section
                // to true again does not re-run the check. Report is not null-checked here, unlike
                // the mirror below.
                if (!_isGeneralSectionCollapsed && value)
                {  
                    Report.CheckGeneralSectionComplete();
                }

                SetProperty(ref _isGeneralSectionCollapsed, value);
                if (Report != null && Report.GeneralSection != null)
                {
                    Report.GeneralSection.IsCollapsed = value;
                }

                // Collapsing stops here. Setting the sibling sections to true below takes this
                // early return in their setters, so they cause no further cascades.
                if (_isGeneralSectionCollapsed)
                {
                    return;
                }

                IsCompetencesSectionCollapsed = true;
                IsTrainingDescriptionSectionCollapsed = true;
                IsNoticesSectionCollapsed = true;
                IsRemarksAndRecomendationsSectionCollapsed = true;
            }
        }

        /// <summary>
        /// Same accordion pattern as IsGeneralSectionCollapsed, with the competences check and
        /// section.
        /// </summary>
        public bool IsCompetencesSectionCollapsed
        {
            get => _isCompetencesSectionCollapsed;
            set
            {
                if (!_isCompetencesSectionCollapsed && value)
                {
                    Report.CheckCompetencesSectionComplete();
                }

                SetProperty(ref _isCompetencesSectionCollapsed, value);
                if (Report != null && Report.CompetencesSection != null)
                {
                    Report.CompetencesSection.IsCollapsed = value;
                }

                if (_isCompetencesSectionCollapsed)
                {
                    return;
                }

                IsGeneralSectionCollapsed = true;
                IsTrainingDescriptionSectionCollapsed = true;
                IsNoticesSectionCollapsed = true;
                IsRemarksAndRecomendationsSectionCollapsed = true;
            }
        }

        /// <summary>
        /// Same accordion pattern, for the training description section.
        /// </summary>
        public bool IsTrainingDescriptionSectionCollapsed
        {
            get => _isTrainingDescriptionSectionCollapsed;
            set
            {
                if (!_isTrainingDescriptionSectionCollapsed && value)
                {
                    Report.CheckTrainingDescriptionSectionComplete();
                }

                SetProperty(ref _isTrainingDescriptionSectionCollapsed, value);
                if (Report != null && Report.TrainingDescriptionSection != null)
                {
                    Report.TrainingDescriptionSection.IsCollapsed = value;
                }

                if (_isTrainingDescriptionSectionCollapsed)
                {
                    return;
                }

                IsGeneralSectionCollapsed = true;
                IsCompetencesSectionCollapsed = true;
                IsNoticesSectionCollapsed = true;
                IsRemarksAndRecomendationsSectionCollapsed = true;
            }
        }

        /// <summary>
        /// Same accordion pattern, for the notices section.
        /// </summary>
        public bool IsNoticesSectionCollapsed
        {
            get => _isNoticesSectionCollapsed;
            set
            {
                if (!_isNoticesSectionCollapsed && value)
                {
                    Report.CheckNoticesSectionComplete();
                }

                SetProperty(ref _isNoticesSectionCollapsed, value);
                if (Report != null && Report.NoticesSection != null)
                {
                    Report.NoticesSection.IsCollapsed = value;
                }

                if (_isNoticesSectionCollapsed)
                {
                    return;
                }

                IsGeneralSectionCollapsed = true;
                IsCompetencesSectionCollapsed = true;
                IsTrainingDescriptionSectionCollapsed = true;
                IsRemarksAndRecomendationsSectionCollapsed = true;
            }
        }

        /// <summary>
        /// Same accordion pattern, for the remarks and recommendations section, whose check method
        /// is CheckRemarksSectionComplete.
        /// </summary>
        public bool IsRemarksAndRecomendationsSectionCollapsed
        {
            get => _isRemarksAndRecomendationsSectionCollapsed;
            set
            {
                if (!_isRemarksAndRecomendationsSectionCollapsed && value)
                {
                    Report.CheckRemarksSectionComplete();
                }

                SetProperty(ref _isRemarksAndRecomendationsSectionCollapsed, value);
                if (Report != null && Report.RemarksAndRecomendationsSection != null)
                {
                    Report.RemarksAndRecomendationsSection.IsCollapsed = value;
                }

                if (_isRemarksAndRecomendationsSectionCollapsed)
                {
                    return;
                }

                IsGeneralSectionCollapsed = true;
                IsCompetencesSectionCollapsed = true;
                IsTrainingDescriptionSectionCollapsed = true;
                IsNoticesSectionCollapsed = true;
            }
        }

        public SimulatorReportModel Report
        {
            get => _report;
            set => SetProperty(ref _report, value);
        }

        /// <summary>
        /// Concatenates the static content endpoint and the privacy policy path exactly as
        /// configured, with no separator inserted between them.
        /// </summary>
        public string TermsAndConditionsUrl => _configuration.StaticContentSolbenexNotifyEndPoint + _configuration.PrivacyPolicySimulator;

        /// <summary>
        /// Each getter builds a new command instance on every access.
        /// </summary>
        public IMvxCommand SendReportCommand => new MvxCommand(SendReport);
        public IMvxCommand OnDateChangedCommand => new MvxCommand(OnDateChanged);
        public IMvxCommand ShowSimQuestionsDialogCommand => new MvxCommand<SimulatorReportQuestionModel>(ShowSimQuestionsDialog);
        public IMvxAsyncCommand CmdBack => new MvxAsyncCommand(CloseReport);

        public IMvxCommand CheckLicenseFilesCommand => new MvxCommand(CheckCanAddLicenseFiles);

        public MvxCommand<Trainee> OnTraineeSelectedCommand => new MvxCommand<Trainee>(OnTraineeSelected);


        /// <summary>
        /// Only stores the dependencies and the default busy text. The report model itself is
        /// created in InitializeAsync.
        /// </summary>
        public SimulatorReportViewModel(IManagementSimulatorReport managementSimulatorReport, INotifyApiConfiguration configuration)
        {
            _managementSimulatorReport = managementSimulatorReport;
            _configuration = configuration;
            LoadingText = AppResources.Loading_Wait_Moment_OnlyEnglish;
        }

        /// <summary>
        /// Creates an empty report bound to the signed-in user from the base class. It completes
        /// synchronously.
        /// </summary>
        public override Task InitializeAsync()
        {
            Report = new SimulatorReportModel(User);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Trainees with pending sessions are turned away after an alert. The selection is then
        /// handled as null, so the report shows no trainee.
        /// </summary>
        private async void OnTraineeSelected(Trainee trainee)
        {
            if (trainee != null && trainee.HasPendingSessions)
            {
                await MessageService.ShowTitleImageAlert(AppResources.Report_Simulator_Trainee_With_Pending_Session, string.Empty, AppResources.DisplayAlert_Default_Button_OK, null, TextAlignment.Center);
                trainee = null;
            }

            if (trainee != null)
            {
                // Questions load before the selection is passed on. If loading fails, Report has
                // already been replaced, and the new, empty model receives the trainee.
                await InitializeQuestions(trainee);
            }

            Report.HandleTraineeSelected(trainee);
        }

        /// <summary>
        /// Fetches the trainees for the newly chosen date. Any failure, reported or thrown, leaves
        /// an empty list so the Any() check below still works.
        /// </summary>
        private async void OnDateChanged()
        {
            // Without a connection it returns before the busy flag or any report state is touched.
            if (!await CheckConnection())
            {
                return;
            }

            IsBusy = true;

            // Runs the general section's change check before the fetch, so it sees the new date.
            Report.CheckGeneralSectionChangeCommand.Execute();

            try
            {
                // SimulatorDate is read through two Value levels, the wrapper's value and then the
                // nullable date. This assumes a date is present when this handler runs.
                var result = await _managementSimulatorReport.GetTraineesAsync(Report.SimulatorDate.Value.Value);
                if (!result.IsSuccess)
                {
                    SnackBarService.ShowSnack(AppResources.SnackBar_Generic_Error, null, null, null, Color.FromRgb(210, 70, 12));
                    Report.Trainees = Enumerable.Empty<Trainee>();
                }
                else
                {
                    Report.Trainees = result.Data;
                }
            }
            catch (Exception)
            {
                SnackBarService.ShowSnack(AppResources.SnackBar_Generic_Error, null, null, null, Color.FromRgb(210, 70, 12));
                Report.Trainees = Enumerable.Empty<Trainee>();
            }

            // The previous trainee may not exist for the new date, so the selection is always
            // cleared once the list is replaced.
            Report.SelectedTrainee.Value = null;
            // Example: a date set to null leaves the picker disabled even if the fetch succeeded.
            IsTraineePickerEnabled = Report.SimulatorDate.Value != null;
            HasTrainees = Report.Trainees.Any();
            IsBusy = false;
        }

        /// <summary>
        /// Loads the question sections for a trainee into the current report.
        /// </summary>
        private async Task InitializeQuestions(Trainee trainee)
        {
            if (!await CheckConnection())
            {
                return;
            }

            IsBusy = true;

            try
            {
                var result = await _managementSimulatorReport.GetSimulatorReportSectionsAsync(trainee);
                if (!result.IsSuccess)
                {
                    // On failure the whole report is swapped for a fresh one for the same user,
                    // which drops everything entered so far.
                    Report = new SimulatorReportModel(User);
                    SnackBarService.ShowSnack(AppResources.SnackBar_Generic_Error_OnlyEnglish, null, null, null, Color.FromRgb(210, 70, 12));
                }
                else
                {
                    // The sections are mapped to models with GetSectionsModels before they are
                    // loaded into the existing report.
                    Report.LoadQuestions(result.Data.GetSectionsModels());
                }
            }
            catch
            {
                Report = new SimulatorReportModel(User);
                SnackBarService.ShowSnack(AppResources.SnackBar_Generic_Error_OnlyEnglish, null, null, null, Color.FromRgb(210, 70, 12));
            }

            IsBusy = false;
        }


        /// <summary>
        /// Validates the report and sends it. Success returns to the procedures screen. A
        /// validation failure expands the first invalid section.
        /// </summary>
        private async void SendReport()
        {
            if (!await CheckConnection())
            {
                return;
            }
            // Runs before Validate, so any comment rules that depend on the current answers are
            // part of the validation.
            _report.AddCommentsValidationIfNeeded();
            if (Report.Validate())
            {
                try
                {
                    IsBusy = true;
                    // The busy text switches to the sending message and is not set back
                    // afterwards.
                    LoadingText = AppResources.Report_Send_Evaluation_OnlyEnglish;
                    var result = await _managementSimulatorReport.SendReportAsync(Report.ToEntity());
                    if (!result.IsSuccess)
                    {
                        SnackBarService.ShowSnack(AppResources.SnackBar_Generic_Error_OnlyEnglish, null, null, null, Color.FromRgb(210, 70, 12));
                    }
                    else
                    {
                        SnackBarService.ShowSnack(AppResources.Report_Sent_OnlyEnglish);
                        // The busy flag is cleared only after this navigation finishes.
                        await NavigationService.PopToViewModel<ProceduresViewModel>();
                    }

                    IsBusy = false;
                }
                catch
                {
                    SnackBarService.ShowSnack(AppResources.SnackBar_Generic_Error_OnlyEnglish, null, null, null, Color.FromRgb(210, 70, 12));
                    IsBusy = false;
                    return;
                }
                
            }
            else
            {
                SnackBarService.ShowSnack(AppResources.Reports_Validation_Error_Message_Generic_OnlyEnglish, null, null, null, Color.FromRgb(210, 70, 12));
                // Only the first invalid section, checked in the order general, competences,
                // notices, remarks, is expanded. Through the accordion setters this collapses the
                // rest.
                if (!Report.ValidateGeneralSection())
                {
                    IsGeneralSectionCollapsed = false;
                }
                else if (!Report.ValidateCompetencesSection())
                {
                    IsCompetencesSectionCollapsed = false;
                }
                
                else if (!Report.ValidateNoticesSection())
                {
                    IsNoticesSectionCollapsed = false;
                }
                
                else if (!Report.ValidateRemarksAndRecomendationsSection())
                {
                    IsRemarksAndRecomendationsSectionCollapsed = false;
                }
            }
        }

        /// <summary>
        /// Leaves the report. If there are unsaved changes it asks first, and only the right-hand
        /// button navigates.
        /// </summary>
        private async Task CloseReport()
        {
            if (Report.HasChanges())
            {
                // The left button's action is null, so choosing it requests no navigation.
                await MessageService.ShowConfirmation(title: AppResources.Report_Exit_Without_Save_Title,
                    message: null,
                    leftButtonText: AppResources.Report_Exit_Without_Save_LeftButton_OnlyEnglish,
                    leftButtonAction: null,
                    rightButtonText: AppResources.Report_Exit_Without_Save_RightButton_OnlyEnglish,
                    rightButtonAction : async () => await NavigationService.PopToViewModel<ProceduresViewModel>());
            }
            else
            {
                await NavigationService.PopToViewModel<ProceduresViewModel>();
            }

        }

        /// <summary>
        /// Handles a grade chosen on a competence question.
        /// </summary>
        private async void ShowSimQuestionsDialog(SimulatorReportQuestionModel simQuestion)
        {

            // The SessionResult question is derived in SetSessionResult rather than graded here,
            // so taps on it are ignored.
            if (Report.CompetencesSection.Questions.FirstOrDefault(q => q.Value.Code == "SessionResult").Value == simQuestion)
            {
                return;
            }

            var selectedAnswer = simQuestion.SelectedAnswer;
            if (selectedAnswer == null)
            {
                return;
            }

            // Sub-answers as they were before any clearing. Cancel uses this to restore the last
            // confirmed grade's detail.
            string oldPreviousSubQuestion = JsonConvert.SerializeObject(simQuestion.Questions);

            // Titles are compared, not codes. Example: the confirmed grade is Good and Poor is
            // tapped. The titles differ, so every sub-answer is deselected, and the dialog opens
            // with an empty set.
            if (simQuestion.PreviusSelectedAnswer?.Title != selectedAnswer.Title)
            {
                simQuestion.Questions.ForEach(sq => sq.PossibleAnswers.ForEach(a => a.IsSelected = false));
            }

            // This snapshot is taken after the clearing above and oldPreviousSubQuestion before it,
            // so a cancel back to the confirmed grade restores its sub-answers. A deserialized list
            // holds new objects, not the ones that were shown before.
            string previousSubQuestions = JsonConvert.SerializeObject(simQuestion.Questions);

            // Only these three grade codes open the sub-question dialog. Any other grade is
            // committed at once, in the else branch.
            if (selectedAnswer.Code.Equals("Poor")
                || selectedAnswer.Code.Equals("StandardMinus")
                || selectedAnswer.Code.Equals("Good"))
            {
                await MessageService.ShowSimReportDialog(simQuestion, simQuestion.Title, 
                    AppResources.DisplayAlert_Default_Button_Cancel_OnlyEnglish,
                    () => {
                        // Cancel first restores the sub-answers as they stood when the dialog
                        // opened.
                        simQuestion.Questions = JsonConvert.DeserializeObject<System.Collections.Generic.List<SimulatorReportQuestionModel>>(previousSubQuestions);

                        // Reopening the already confirmed grade keeps it selected. A new grade is
                        // deselected. Example: confirmed Good, tapped Poor, then cancel: Poor is
                        // cleared, and Good's earlier sub-answers and selection come back below.
                        selectedAnswer.IsSelected = simQuestion.PreviusSelectedAnswer?.Title == selectedAnswer.Title;

                        if (!selectedAnswer.IsSelected)
                        {
                            simQuestion.Questions = JsonConvert.DeserializeObject<System.Collections.Generic.List<SimulatorReportQuestionModel>>(oldPreviousSubQuestion);
                            selectedAnswer = simQuestion.PreviusSelectedAnswer;
                            if (selectedAnswer != null)
                            {
                                selectedAnswer.IsSelected = true;
                            }
                        }

                        SetSessionResult();
                    },  
                    AppResources.DisplayAlert_Default_Button_Confirm_OnlyEnglish,
                    () =>
                    {
                        // Confirm makes this grade the baseline that later cancels and title
                        // comparisons use.
                        simQuestion.PreviusSelectedAnswer = selectedAnswer;
                        SetSessionResult();
                    });
            }
            else
            {
                simQuestion.PreviusSelectedAnswer = selectedAnswer;
                SetSessionResult();
            }
        }
        /// <summary>
        /// Recomputes the SessionResult question from the other competence answers. Answer index 0
        /// and answer index 1 are set separately.
        /// </summary>
        private void SetSessionResult()
        {
            // The SessionResult question is left out of both counts because it is derived here
            // rather than answered. With 6 graded questions and 6 answered, gradedCount == answeredCount and
            // answer 0 is selected; with 5 of 6 answered it is cleared.
            int gradedCount = Report.CompetencesSection.Questions.Count(c => c.Value.Code != "SessionResult");
            int answeredCount = Report.CompetencesSection.Questions.Count(question => question.Value.PossibleAnswers.Count(answer => answer.IsSelected) == 1 && question.Value.Code != "SessionResult");
            var sessionResult = Report.CompetencesSection.Questions.FirstOrDefault(q => q.Value.Code == "SessionResult");
            // True when any question has a selected answer coded Poor. The SessionResult entry is
            // not excluded from this check.
            bool TaskFailed = Report.CompetencesSection.Questions.Any(question => question.Value.PossibleAnswers.Any(answer => answer.Code == "Poor" && answer.IsSelected));

            // When a Poor grade exists, index 0 is left as it was and is not recomputed.
            if (!TaskFailed)
            {
                sessionResult.Value.PossibleAnswers[0].IsSelected = gradedCount == answeredCount;
            }

            // One Poor grade selects index 1 and disables the question, so it cannot be changed by
            // hand. With no Poor grade, index 1 is cleared and the question is enabled again.
            sessionResult.Value.PossibleAnswers[1].IsSelected = TaskFailed;
            sessionResult.Value.IsEnabled = !TaskFailed;
        }
        /// <summary>
        /// Passes the license file check straight to the report model.
        /// </summary>
        private void CheckCanAddLicenseFiles()
        {
            Report.CheckCanAddLicenseFiles();
        }
    }
}
