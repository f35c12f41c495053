/*
 * Runs the form for a simulator session report. It loads the question catalogue and the pilots for
 * the report date, and it shows or hides sections according to the chosen session type and other
 * answers. It then validates only what is visible and sends every answer as one request.
 * InitializeAsync must run first: it picks the questions out of Question by id, section or code,
 * then ResetReportFields loads pilots and resets answers, and only then does AddValidations attach
 * rules to the wrappers that now exist. The visibility flags set by CheckVisibilities later decide
 * both which fields ValidationReport checks and which answers CreateReport puts in the request.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.MVVM.Models.Utils;
using Gardaria.Employee.MVVM.Validation.FilePickerValidation;
using Gardaria.Employee.MVVM.Validation.Rules;
using Gardaria.Employee.Notify.BL.IManagement;
using Gardaria.Employee.Notify.Entities.DataModel;
using Gardaria.Employee.Notify.MVVM.Extensions;
using Gardaria.Employee.Notify.MVVM.Mappers.Reports.SimReport;
using Gardaria.Employee.Notify.MVVM.Models.SimModels;
using Gardaria.Employee.Notify.MVVM.Validation;
using Gardaria.Employee.Notify.MVVM.Validation.Reports.SimReport;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.Models;
using Gardaria.Employee.Services.Validation;
using Newtonsoft.Json;
using WelsaLin.CrossCutting;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Notify.Api.Contracts;

using Gardaria.Employee.Services.Extensions;
using Gardaria.Employee.MVVM.ViewModels.Base.New;

namespace Gardaria.Employee.Notify.MVVM.ViewModels
{
    public class SimReportViewModel : BaseViewModel
    {
        #region Attributes

        /// <summary>
        /// Section 4 questions, each wrapped for validation. AddValidations gives each one a rule
        /// requiring one selected answer, and InitializeQuestionValues preselects answer id 42 in
        /// every one of them.
        /// </summary>
        private ObservableCollection<ValidatableObject<SimMultipleAnswersQuestion>> _appendix9ManeuversQuestions;

        /// <summary>
        /// Holds the catalogue question with id 89. Its chosen answer is kept apart in
        /// _appendix9TelematicAnswer, and only answer id 45 opens the check-box group below it.
        /// </summary>
        private ValidatableObject<SimQuestion> _appendix9TelematicQuestion;

        /// <summary>
        /// Container whose Value.Questions holds the five telematic check boxes in the order
        /// InitializeAsync adds them. Its rule is checked only while
        /// IsAppendix9TelematicSubQuestionsVisible is true.
        /// </summary>
        private ValidatableObject<SimCheckBoxQuestion> _appendix9TelematicSubQuestion;

        private ValidatableObject<SimQuestion> _bothSeatsCompletedQuestion;

        private ValidatableObject<SimQuestion> _cm2SeatQuestion;

        /// <summary>
        /// This check box and the Others and TreOrTraineeNoSpanish check boxes are not wrapped in
        /// ValidatableObject, so they carry no rules of their own. CreateReport reads their
        /// IsChecked flag directly.
        /// </summary>
        private SimCheckBoxQuestion _errorAesaQuestion;

        /// <summary>
        /// Built from the section 2 questions. It includes the aggregate question with id 17, which
        /// UpdateAggregateCompetence fills in from the other competences.
        /// </summary>
        private ObservableCollection<ValidatableObject<SimMultipleAnswersQuestion>> _competencesResultQuestions;

        /// <summary>
        /// Filled from the selected pilot's CrewId in InitializeQuestionValues and sent as
        /// SupervisedCrewId. CreateReport reads .Value.Value, so the value must be set once
        /// validation has passed.
        /// </summary>
        private ValidatableObject<int?> _crewIdQuestion;

        private ValidatableObject<SimQuestion> _deficiencyQuestion;

        private ValidatableObject<string> _licenseQuestion;

        private ValidatableObject<SimCheckBoxQuestion> _missingElectronicDniQuestion;

        private ObservableCollection<ValidatableObject<SimMultipleAnswersQuestion>> _opcFormQuestions;

        private SimCheckBoxQuestion _othersQuestion;

        private ValidatableObject<SimCheckBoxQuestion> _passwordDniQuestion;

        /// <summary>
        /// Full catalogue returned by GetSIMAnswersAsync. Every other question field is a lookup
        /// into this list by Id, SectionId or Code, so it must be loaded before any of them is
        /// used.
        /// </summary>
        private ObservableCollection<SimQuestion> _question;

        private ValidatableObject<string> _rankQuestion;

        /// <summary>
        /// Rebuilt as a new list by SessionTypeSelected each time a session type is picked.
        /// CreateReport sends every answer selected in these pickers.
        /// </summary>
        private ObservableCollection<SimPickerQuestion> _noticesQuestions;

        private ObservableCollection<PilotSim> _pilots;

        private ValidatableObject<PilotSim> _selectedPilot;

        private SimQuestion _simulatorQuestion;

        private ValidatableObject<SimQuestion> _sessionTypeQuestion;

        private ValidatableObject<SimCheckBoxQuestion> _termsAndConditionsPolicyQuestion;

        private SimCheckBoxQuestion _treOrTraineeNoSpanishQuestion;

        /// <summary>
        /// Once AddValidations has run, this requires at least 2 files and allows at most 3. It is
        /// validated and sent only while IsLicensePhotosVisible is true.
        /// </summary>
        private FilePickerValidatableObject _licensePhotos;

        /// <summary>
        /// Chosen answer of the telematic question. Its setter decides whether the check-box group
        /// is shown, and CreateReport sends its Id when that question is visible.
        /// </summary>
        private SimAnswer _appendix9TelematicAnswer;

        private SimAnswer _bothSeatsCompletedAnswer;

        private SimAnswer _cm2SeatAnswer;

        private SimAnswer _deficiencyAnswer;

        private ValidatableObject<string> _deficiencyTextAnswer;

        private ValidatableObject<string> _instructorSignature;

        /// <summary>
        /// Date that pilots were last loaded for. LoadPilots sets it, and the IsReportDateFocused
        /// setter compares it with _reportDate to decide whether to reload.
        /// </summary>
        private DateTime _lastReportDate;

        private ValidatableObject<string> _otherTextTelematicAnswer;

        private string _reportComments;

        private DateTime _reportDate;

        private ValidatableObject<string> _traineeSignature;

        private SimAnswer _sessionTypeAnswer;

        /// <summary>
        /// The selected simulator. It is validated by a not-null rule, and its Id is sent as the
        /// answer to SimulatorQuestion.
        /// </summary>
        private ValidatableObject<SimAnswer> _simulatorAnswer;

        private  string _loadingText;

        private readonly IManagementSIMAnswers _questionManagement;

        private readonly IManagementPilotSim _simPilotManagement;

        private readonly IManagementSimReport _simReportManagement;

        private bool _isAppendix9TelematicSubQuestionsVisible;

        private bool _isAppendix9TelematicQuestionVisible;

        private bool _isAppendix9SectionVisible;

        private bool _isCm2SeatQuestionVisible;

        private bool _isOpcFormSectionVisible;

        private bool _isReportDateFocused;

        private bool _canAddFiles;

        private bool _isLicensePhotosVisible;

        private bool _isCompetencesSectionValid;

        private bool _isDeficiencyQuestionYes;

        private bool _isGeneralSectionValid;

        private bool _isOPCFormSectionValid;

        private bool _isRemarksSectionValid;

        private bool _noticesQuestionVisible;

        private readonly Dictionary<SimMultipleAnswersQuestion, SimMultipleAnswer> _questionAnswersDictionary;

        private readonly INotifyApiConfiguration _configuration;

        #endregion Attributes

        #region Public Attributes

        public FilePickerValidatableObject LicensePhotos
        {
            get => _licensePhotos;
            set
            {
                _licensePhotos = value;
                RaisePropertyChanged(() => LicensePhotos);
            }
        }

        public ObservableCollection<ValidatableObject<SimMultipleAnswersQuestion>> Appendix9ManeuversQuestions
        {
            get => _appendix9ManeuversQuestions;
            set
            {
                _appendix9ManeuversQuestions = value;
                RaisePropertyChanged(() => Appendix9ManeuversQuestions);
            }
        }

        public ValidatableObject<SimQuestion> Appendix9TelematicQuestion
        {
            get => _appendix9TelematicQuestion;
            set
            {
                _appendix9TelematicQuestion = value;
                RaisePropertyChanged(() => Appendix9TelematicQuestion);
            }
        }

        public ValidatableObject<SimCheckBoxQuestion> Appendix9TelematicSubQuestion
        {
            get => _appendix9TelematicSubQuestion;
            set
            {
                _appendix9TelematicSubQuestion = value;
                RaisePropertyChanged(() => Appendix9TelematicSubQuestion);
            }
        }

        public SimAnswer BothSeatsCompletedAnswer
        {
            get => _bothSeatsCompletedAnswer;
            set
            {
                _bothSeatsCompletedAnswer = value;
                RaisePropertyChanged(() => BothSeatsCompletedAnswer);
            }
        }

        public SimAnswer Cm2SeatAnswer
        {
            get => _cm2SeatAnswer;
            set
            {
                _cm2SeatAnswer = value;
                RaisePropertyChanged(() => Cm2SeatAnswer);
            }
        }

        public ValidatableObject<SimQuestion> BothSeatsCompletedQuestion
        {
            get => _bothSeatsCompletedQuestion;
            set
            {
                _bothSeatsCompletedQuestion = value;
                RaisePropertyChanged(() => BothSeatsCompletedQuestion);
            }
        }

        public ValidatableObject<SimQuestion> Cm2SeatQuestion
        {
            get => _cm2SeatQuestion;
            set
            {
                _cm2SeatQuestion = value;
                RaisePropertyChanged(() => Cm2SeatQuestion);
            }
        }

        public ValidatableObject<int?> CrewIdQuestion
        {
            get => _crewIdQuestion;
            set
            {
                _crewIdQuestion = value;
                RaisePropertyChanged(() => CrewIdQuestion);
            }
        }

        public ObservableCollection<ValidatableObject<SimMultipleAnswersQuestion>> CompetencesResultQuestions
        {
            get => _competencesResultQuestions;
            set
            {
                _competencesResultQuestions = value;
                RaisePropertyChanged(() => CompetencesResultQuestions);
            }
        }

        public bool IsAppendix9SectionVisible
        {
            get => _isAppendix9SectionVisible;
            set
            {
                _isAppendix9SectionVisible = value;
                RaisePropertyChanged(() => IsAppendix9SectionVisible);
            }
        }

        public bool IsLicensePhotosVisible
        {
            get => _isLicensePhotosVisible;
            set
            {
                _isLicensePhotosVisible = value;
                RaisePropertyChanged(() => IsLicensePhotosVisible);
            }
        }

        public bool IsAppendix9TelematicQuestionVisible
        {
            get => _isAppendix9TelematicQuestionVisible;
            set
            {
                _isAppendix9TelematicQuestionVisible = value;
                RaisePropertyChanged(() => IsAppendix9TelematicQuestionVisible);
            }
        }

        public bool IsAppendix9TelematicSubQuestionsVisible
        {
            get => _isAppendix9TelematicSubQuestionsVisible;
            set
            {
                _isAppendix9TelematicSubQuestionsVisible = value;
                RaisePropertyChanged(() => IsAppendix9TelematicSubQuestionsVisible);
                // Hiding the group also unticks every check box in it and empties the Others text.
                // Answers given before the group was hidden therefore do not come back when it is
                // shown again.
                if (!value)
                {
                    ResetAppendix9TelematicSubQuestions();
                }
            }
        }

        public bool IsCm2SeatQuestionVisible
        {
            get => _isCm2SeatQuestionVisible;
            set
            {
                _isCm2SeatQuestionVisible = value;
                RaisePropertyChanged(() => IsCm2SeatQuestionVisible);

                // Runs on every assignment of true, not only when the value changes.
                // CheckVisibilities assigns true for answer ids 9 and 48, so each of those calls
                // leaves the Cm2 seat question with no selected answer.
                if (_isCm2SeatQuestionVisible)
                {
                    ResetCm2SeatQuestion();
                }
            }
        }

        public bool IsCompetencesSectionValid
        {
            get => _isCompetencesSectionValid;
            set
            {
                _isCompetencesSectionValid = value;
                RaisePropertyChanged(() => IsCompetencesSectionValid);
            }
        }

        public bool IsDeficiencyQuestionYes
        {
            get => _isDeficiencyQuestionYes;
            set
            {
                _isDeficiencyQuestionYes = value;
                RaisePropertyChanged(() => IsDeficiencyQuestionYes);
            }
        }

        public bool IsGeneralSectionValid
        {
            get => _isGeneralSectionValid;
            set
            {
                _isGeneralSectionValid = value;
                RaisePropertyChanged(() => IsGeneralSectionValid);
            }
        }

        public bool IsOPCFormSectionVisible
        {
            get => _isOpcFormSectionVisible;
            set
            {
                _isOpcFormSectionVisible = value;
                RaisePropertyChanged(() => IsOPCFormSectionVisible);
            }
        }

        public bool IsOPCFormSectionValid
        {
            get => _isOPCFormSectionValid;
            set
            {
                _isOPCFormSectionValid = value;
                RaisePropertyChanged(() => IsOPCFormSectionValid);
            }
        }

        public bool IsRemarksSectionValid
        {
            get => _isRemarksSectionValid;
            set
            {
                _isRemarksSectionValid = value;
                RaisePropertyChanged(() => IsRemarksSectionValid);
            }
        }

        public bool CanAddFiles
        {
            get => _canAddFiles;
            set
            {
                _canAddFiles = value;
                RaisePropertyChanged(() => CanAddFiles);
            }
        }

        public bool IsReportDateFocused
        {
            get => _isReportDateFocused;
            set
            {
                _isReportDateFocused = value;
                // Leaving the date field with a date other than the one pilots were loaded for
                // reloads the whole form. For example, pilots were loaded for day 3 and the user
                // enters day 5: ReloadReportFields runs once, and LoadPilots then records day 5,
                // so leaving the field again changes nothing.
                if (!value && _reportDate != _lastReportDate)
                {
                    ReloadReportFields();
                }
            }
        }

        public ValidatableObject<string> LicenseQuestion
        {
            get => _licenseQuestion;
            set
            {
                _licenseQuestion = value;
                RaisePropertyChanged(() => LicenseQuestion);
            }
        }

        public string LoadingText
        {
            get => _loadingText;
            set
            {
                _loadingText = value;
                RaisePropertyChanged(() => LoadingText);
            }
        }

        public ObservableCollection<ValidatableObject<SimMultipleAnswersQuestion>> OpcFormQuestions
        {
            get => _opcFormQuestions;
            set
            {
                _opcFormQuestions = value;
                RaisePropertyChanged(() => OpcFormQuestions);
            }
        }

        public ValidatableObject<string> DeficiencyTextAnswer
        {
            get => _deficiencyTextAnswer;
            set
            {
                _deficiencyTextAnswer = value;
                RaisePropertyChanged(() => DeficiencyTextAnswer);
            }
        }

        public ValidatableObject<string> OtherTextTelematicAnswer
        {
            get => _otherTextTelematicAnswer;
            set
            {
                _otherTextTelematicAnswer = value;
                RaisePropertyChanged(() => OtherTextTelematicAnswer);
            }
        }

        public ObservableCollection<PilotSim> Pilots
        {
            get => _pilots;
            set
            {
                _pilots = value;
                RaisePropertyChanged(() => Pilots);
            }
        }

        public ObservableCollection<SimQuestion> Question
        {
            get => _question;
            set
            {
                _question = value;
                RaisePropertyChanged(() => Question);
            }
        }

        public ValidatableObject<string> RankQuestion
        {
            get => _rankQuestion;
            set
            {
                _rankQuestion = value;
                RaisePropertyChanged(() => RankQuestion);
            }
        }

        public ObservableCollection<SimPickerQuestion> NoticesQuestions
        {
            get => _noticesQuestions;
            set
            {
                _noticesQuestions = value;
                RaisePropertyChanged(() => NoticesQuestions);
            }
        }

        public string ReportComments
        {
            get => _reportComments;
            set
            {
                _reportComments = value;
                RaisePropertyChanged(() => ReportComments);
            }
        }

        public DateTime ReportDate
        {
            get => _reportDate;
            set
            {
                _reportDate = value;
                RaisePropertyChanged(() => ReportDate);
            }
        }

        public ValidatableObject<PilotSim> SelectedPilot
        {
            get => _selectedPilot;
            set
            {
                _selectedPilot = value;
                RaisePropertyChanged(() => SelectedPilot);

                // The constructor assigns a wrapper with no value, and this early return stops
                // InitializeQuestionValues from touching questions before InitializeAsync has
                // loaded them. With a pilot, the session type comes from the pilot first (its
                // setter updates section visibility), and then every answer goes back to its
                // default.
                if (_selectedPilot?.Value == null) return;
                CheckSessionTypes();
                InitializeQuestionValues();
            }
        }

        public ValidatableObject<SimQuestion> SessionTypeQuestion
        {
            get => _sessionTypeQuestion;
            set
            {
                _sessionTypeQuestion = value;
                RaisePropertyChanged(() => SessionTypeQuestion);
            }
        }

        public SimAnswer SessionTypeAnswer
        {
            get => _sessionTypeAnswer;
            set
            {
                _sessionTypeAnswer = value;
                // Visibility is recomputed before the change notice is raised. Listeners of
                // SessionTypeAnswer therefore already see the updated section flags, and null
                // hides every optional section.
                CheckVisibilities(value);
                RaisePropertyChanged(() => SessionTypeAnswer);
            }
        }

        public SimQuestion SimulatorQuestion
        {
            get => _simulatorQuestion;
            set
            {
                _simulatorQuestion = value;
                RaisePropertyChanged(() => SimulatorQuestion);
            }
        }

        public ValidatableObject<SimAnswer> SimulatorAnswer
        {
            get => _simulatorAnswer;
            set
            {
                _simulatorAnswer = value;
                RaisePropertyChanged(() => SimulatorAnswer);
            }
        }

        public ValidatableObject<SimCheckBoxQuestion> TermsAndConditionsPolicyQuestion
        {
            get => _termsAndConditionsPolicyQuestion;
            set
            {
                _termsAndConditionsPolicyQuestion = value;
                RaisePropertyChanged(() => TermsAndConditionsPolicyQuestion);
            }
        }

        public ValidatableObject<string> InstructorSignature
        {
            get => _instructorSignature;
            set
            {
                _instructorSignature = value;
                RaisePropertyChanged(() => InstructorSignature);
            }
        }

        public ValidatableObject<string> TraineeSignature
        {
            get => _traineeSignature;
            set
            {
                _traineeSignature = value;
                RaisePropertyChanged(() => TraineeSignature);
            }
        }

        public SimAnswer Appendix9TelematicAnswer
        {
            get => _appendix9TelematicAnswer;
            set
            {
                _appendix9TelematicAnswer = value;
                // The sub-group visibility is decided before listeners are told of the new answer.
                // Setting null also closes the group and, through its setter, clears the group.
                CheckAppendix9TelematicSubSectionVisibility(value);
                RaisePropertyChanged(() => Appendix9TelematicAnswer);
            }
        }

        public ValidatableObject<SimCheckBoxQuestion> MissingElectronicDniQuestion
        {
            get => _missingElectronicDniQuestion;
            set
            {
                _missingElectronicDniQuestion = value;
                RaisePropertyChanged(() => MissingElectronicDniQuestion);
            }
        }

        public SimCheckBoxQuestion ErrorAesaQuestion
        {
            get => _errorAesaQuestion;
            set
            {
                _errorAesaQuestion = value;
                RaisePropertyChanged(() => ErrorAesaQuestion);
            }
        }

        public ValidatableObject<SimCheckBoxQuestion> PasswordDniQuestion
        {
            get => _passwordDniQuestion;
            set
            {
                _passwordDniQuestion = value;
                RaisePropertyChanged(() => PasswordDniQuestion);
            }
        }

        public SimCheckBoxQuestion TreOrTraineeNoSpanishQuestion
        {
            get => _treOrTraineeNoSpanishQuestion;
            set
            {
                _treOrTraineeNoSpanishQuestion = value;
                RaisePropertyChanged(() => TreOrTraineeNoSpanishQuestion);
            }
        }

        public SimCheckBoxQuestion OthersQuestion
        {
            get => _othersQuestion;
            set
            {
                _othersQuestion = value;
                RaisePropertyChanged(() => OthersQuestion);
            }
        }

        public ValidatableObject<SimQuestion> DeficiencyQuestion
        {
            get => _deficiencyQuestion;
            set
            {
                _deficiencyQuestion = value;
                RaisePropertyChanged(() => DeficiencyQuestion);
            }
        }

        public SimAnswer DeficiencyAnswer
        {
            get => _deficiencyAnswer;
            set
            {
                _deficiencyAnswer = value;
                // Null skips CheckVisibilities, so clearing this answer leaves the section flags
                // alone; ResetRemarksAndRecommendations clears IsDeficiencyQuestionYes itself. A
                // non-null answer goes through the same switch as session types: id 44 sets the
                // flag, an id with no case clears it, and an id that matches a session-type case
                // changes section visibility instead.
                if(value != null) 
                    CheckVisibilities(value);
                RaisePropertyChanged(() => DeficiencyAnswer);
            }
        }

        public bool NoticesQuestionVisible
        {
            get => _noticesQuestionVisible;
            set
            {
                _noticesQuestionVisible = value;
                RaisePropertyChanged(() => NoticesQuestionVisible);
            }
        }

        #endregion Public Attributes

        #region URLS

        /// <summary>
        /// Joins the two configuration values exactly as they are, with no separator added, so
        /// together they must already form the full address.
        /// </summary>
        public string TermsAndConditionsUrl => _configuration.StaticContentSolbenexNotifyEndPoint + _configuration.PrivacyPolicySimulator;

        #endregion URLS

        #region Commands

        /// <summary>
        /// Each command property creates a new command object on every read, so a binding keeps the
        /// instance it read. No command here defines a CanExecute condition.
        /// </summary>
        public IMvxAsyncCommand CmdBack =>
            new MvxAsyncCommand(CloseReport);

        /// <summary>
        /// Receives the OPC question the user changed and recomputes its minimum-marked flag
        /// through CheckOpcFormsImage.
        /// </summary>
        public IMvxCommand OpcFormsPressedCommand =>
            new MvxCommand<ValidatableObject<SimMultipleAnswersQuestion>>(CheckOpcFormsImage);

        /// <summary>
        /// Receives a competence question whose grade changed and runs the grade-detail flow in
        /// ShowSimQuestionsDialog.
        /// </summary>
        public IMvxCommand ShowSimQuestionsDialogCommand =>
            new MvxCommand<SimMultipleAnswersQuestion>(ShowSimQuestionsDialog);

        /// <summary>
        /// The command wraps an async void method, so the command returns before sending ends.
        /// IsBusy covers the wait.
        /// </summary>
        public IMvxCommand SendReportCommand =>
            new MvxCommand(SendReportAsync);

        public IMvxCommand SelectedPlaceCommand =>
            new MvxCommand<ValidatableObject<SimAnswer>>(SelectedPlaceEvent);

        public IMvxCommand SelectedPilotCommand =>
            new MvxCommand<ValidatableObject<PilotSim>>(SelectedPilotEvent);

        public IMvxCommand SelectedTermsCommand =>
            new MvxCommand(SelectedTermsEvent);

        public IMvxCommand LicenseCommand =>
            new MvxCommand(LicenseTextEvent);

        public IMvxCommand InstructorSignatureCommand =>
            new MvxCommand(InstructorSignatureEvent);

        public IMvxCommand TraineeSignatureCommand =>
            new MvxCommand(TraineeSignatureEvent);

        public IMvxCommand Appendix9TelematicSubQuestionCommand =>
            new MvxCommand(Appendix9TelematicSubQuestionEvent);

        public IMvxCommand MissingQuestionCommand =>
            new MvxCommand(MissingQuestionEvent);

        public IMvxCommand PasswordQuestionCommand =>
            new MvxCommand(PasswordQuestionEvent);

        public IMvxCommand OtherQuestionCommand =>
            new MvxCommand(OtherQuestionEvent);

        public IMvxCommand MissingSubQuestionCommand =>
            new MvxCommand(MissingSubQuestionEvent);

        public IMvxCommand PasswordSubQuestionCommand =>
            new MvxCommand(PasswordSubQuestionEvent);

        public IMvxCommand OtherSubQuestionCommand =>
            new MvxCommand(OtherSubQuestionEvent);

        public IMvxCommand DeficiencyTextQuestionCommand =>
            new MvxCommand(DeficiencyTextQuestionEvent);

        public IMvxCommand CheckLicensePhotosCommand =>
            new MvxCommand(CheckLicensePhotos);

        /// <summary>
        /// Bound to the session type picker. It rebuilds the notices list to match the selected
        /// session type.
        /// </summary>
        public IMvxCommand SessionTypeSelectedCommand =>
            new MvxCommand(SessionTypeSelected);
        #endregion Commands

        #region Events

        /// <summary>
        /// Rebuilds the notices list on every selection. It starts with all section 7 questions
        /// except the two incorrect-procedure variants, then adds one variant picked by the title
        /// of the selected session type. For example, the title "RT Add" adds the question coded
        /// IncorrectProceduresRTadd, and "OPC + LPC" adds IncorrectProceduresOPCLPC.
        /// </summary>
        private void SessionTypeSelected()
        {
            var sessionType = SessionTypeQuestion.Value.Answers.FirstOrDefault(answer => answer.IsSelected);

            NoticesQuestions = SimPickerQuestionMapper.ConvertPickerQuestions(Question.Where(s =>
                s.SectionId == 7 && !s.Code.Equals("IncorrectProceduresOPCLPC") &&
                !s.Code.Equals("IncorrectProceduresRTadd"))).ToObservableCollection();

            if (sessionType != null && (sessionType.Title.Equals("OPC") || sessionType.Title.Equals("OPC + LPC")))
            {
                var opcNotices = SimPickerQuestionMapper.ConvertPickerQuestions(Question
                    .Where(q => q.Code.Equals("IncorrectProceduresOPCLPC"))).ToObservableCollection();
                NoticesQuestions.Add(opcNotices.FirstOrDefault());
            }
            else if (sessionType != null && (sessionType.Title.Equals("RT") || sessionType.Title.Equals("RT Add")))
            {
                var rtNotices = SimPickerQuestionMapper
                    .ConvertPickerQuestions(Question.Where(q => q.Code.Equals("IncorrectProceduresRTadd")).ToList())
                    .ToObservableCollection();
                NoticesQuestions.Add(rtNotices.FirstOrDefault());
            }

            // The notices block is shown after the first selection. Nothing in this class sets it
            // back to false, even when the pilot or date changes.
            NoticesQuestionVisible = true;
        }

        private void CheckLicensePhotos()
        {
            // Asks the photo wrapper to recheck whether more files may be added, measured against
            // the 3-file rule that AddValidations installs.
            _licensePhotos.CheckCanAddFiles();
        }

        /// <summary>
        /// A field is re-validated only while it is marked invalid. An error mark clears as soon as
        /// the input fixes it, and a field that has not failed yet shows no error until
        /// ValidationReport runs. The handlers below follow the same pattern.
        /// </summary>
        private void DeficiencyTextQuestionEvent()
        {
            if (!_deficiencyTextAnswer.IsValid) _deficiencyTextAnswer.Validate();
        }

        private void OtherSubQuestionEvent()
        {
            if (!_otherTextTelematicAnswer.IsValid) _otherTextTelematicAnswer.Validate();
        }

        private void PasswordSubQuestionEvent()
        {
            if (!_passwordDniQuestion.IsValid) _passwordDniQuestion.Validate();
        }

        private void MissingSubQuestionEvent()
        {
            if (!_missingElectronicDniQuestion.IsValid) _missingElectronicDniQuestion.Validate();
        }

        private void Appendix9TelematicSubQuestionEvent()
        {
            if (!_appendix9TelematicSubQuestion.IsValid) _appendix9TelematicSubQuestion.Validate();
        }

        /// <summary>
        /// Unticking the parent box also unticks all its children, so no child answer stays ticked
        /// under an unticked parent. The container rule is then rechecked in case the group was
        /// marked invalid.
        /// </summary>
        private void PasswordQuestionEvent()
        {
            if (!PasswordDniQuestion.Value.IsChecked)
            {
                PasswordDniQuestion.Value.Questions?.ForEach(q =>
                {
                    q.IsChecked = false;
                });
            }

            Appendix9TelematicSubQuestionEvent();
        }

        private void MissingQuestionEvent()
        {
            if (!MissingElectronicDniQuestion.Value.IsChecked)
            {
                MissingElectronicDniQuestion.Value.Questions?.ForEach(q =>
                {
                    q.IsChecked = false;
                });
            }

            Appendix9TelematicSubQuestionEvent();
        }

        /// <summary>
        /// Others has no child boxes. Unticking it empties the free-text answer instead, and the
        /// container rule is then rechecked.
        /// </summary>
        private void OtherQuestionEvent()
        {
            if (!OthersQuestion.IsChecked) OtherTextTelematicAnswer.Value = string.Empty;
            
            Appendix9TelematicSubQuestionEvent();
        }

        private void TraineeSignatureEvent()
        {
            if (!_traineeSignature.IsValid) _traineeSignature.Validate();
        }

        private void InstructorSignatureEvent()
        {
            if (!_instructorSignature.IsValid) _instructorSignature.Validate();
        }

        private void SelectedTermsEvent()
        {
            if (!_termsAndConditionsPolicyQuestion.IsValid) _termsAndConditionsPolicyQuestion.Validate();
        }

        private void LicenseTextEvent()
        {
            if (!_licenseQuestion.IsValid) _licenseQuestion.Validate();
        }

        private void SelectedPlaceEvent(ValidatableObject<SimAnswer> selectedAnswer)
        {
            if (!_simulatorAnswer.IsValid) _simulatorAnswer.Validate();
        }

        private void SelectedPilotEvent(ValidatableObject<PilotSim> selectedAnswer)
        {
            if (!_selectedPilot.IsValid) _selectedPilot.Validate();
        }

        #endregion Events

        #region Constructor

        /// <summary>
        /// Creates every wrapper here so that bindings and the setters that dereference them have
        /// objects before InitializeAsync runs. The report date starts at the current local time
        /// and counts as already loaded, so leaving the date field unchanged does not reload. The
        /// section-valid flags start true, so no section shows an error before the first send.
        /// </summary>
        public SimReportViewModel(INotifyApiConfiguration configuration, IManagementSIMAnswers questionManagement, IManagementPilotSim simPilotManagement, IManagementSimReport simReportManagement)
        {
            _questionManagement = questionManagement;
            _simPilotManagement = simPilotManagement;
            _simReportManagement = simReportManagement;
            _configuration = configuration;

            _reportDate = DateTime.Now;
            _lastReportDate = _reportDate;
            
            Appendix9ManeuversQuestions = new ObservableCollection<ValidatableObject<SimMultipleAnswersQuestion>>();
            Appendix9TelematicQuestion = new ValidatableObject<SimQuestion>();
            // The container starts with an empty Questions list. InitializeAsync fills it with the
            // five telematic check boxes once the catalogue is loaded.
            Appendix9TelematicSubQuestion = new ValidatableObject<SimCheckBoxQuestion>
            {
                Value = new SimCheckBoxQuestion
                {
                    Questions = new ObservableCollection<SimCheckBoxQuestion>()
                }
            };
            BothSeatsCompletedQuestion = new ValidatableObject<SimQuestion>();
            Cm2SeatQuestion = new ValidatableObject<SimQuestion>();
            DeficiencyQuestion = new ValidatableObject<SimQuestion>();
            CompetencesResultQuestions = new ObservableCollection<ValidatableObject<SimMultipleAnswersQuestion>>();
            CrewIdQuestion = new ValidatableObject<int?>();
            DeficiencyTextAnswer = new ValidatableObject<string>();
            LicenseQuestion = new ValidatableObject<string>();
            MissingElectronicDniQuestion = new ValidatableObject<SimCheckBoxQuestion>();
            OpcFormQuestions = new ObservableCollection<ValidatableObject<SimMultipleAnswersQuestion>>();
            OtherTextTelematicAnswer = new ValidatableObject<string>();
            PasswordDniQuestion = new ValidatableObject<SimCheckBoxQuestion>();
            RankQuestion = new ValidatableObject<string>();
            LicensePhotos = new FilePickerValidatableObject();
            // Assigning through the property runs the SelectedPilot setter, which stops early
            // because Value is still null.
            SelectedPilot = new ValidatableObject<PilotSim>();
            SimulatorAnswer = new ValidatableObject<SimAnswer>();
            SessionTypeQuestion = new ValidatableObject<SimQuestion>();
            InstructorSignature = new ValidatableObject<string>();
            TraineeSignature = new ValidatableObject<string>();
            // An empty dictionary that is created here and read nowhere else in this class.
            _questionAnswersDictionary = new Dictionary<SimMultipleAnswersQuestion, SimMultipleAnswer>();

            IsGeneralSectionValid = true;
            IsCompetencesSectionValid = true;
            IsOPCFormSectionValid = true;
            IsRemarksSectionValid = true;
            IsDeficiencyQuestionYes = false;
        }

        #endregion Constructor

        #region Questions & Pilots Loaders

        /// <summary>
        /// ResetReportFields subscribes this handler to the current SelectedPilot wrapper, and it
        /// reacts only when Value changes. A pilot whose Year is later than the current UTC year is
        /// refused: the selection is replaced by an empty wrapper, the fields are reset and a snack
        /// message is shown. For example, if the UTC year is Y, a pilot with Year Y+1 is refused
        /// and a pilot with Year Y goes on.
        /// </summary>
        private async void SelectedPilotPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var selectedPilot = sender as ValidatableObject<PilotSim>;

            if (!e.PropertyName.Equals("Value")) return;
            if (selectedPilot.Value == null) return;

            if (selectedPilot.Value.Year > DateTime.UtcNow.Year)
            {
                // ResetPilot runs first, clearing SessionTypeAnswer and with it the sections. Its
                // new empty wrapper then becomes SelectedPilot inside ResetReportFields, which
                // also moves the subscription onto that wrapper.
                await ResetReportFields(ResetPilot(selectedPilot)).ConfigureAwait(true);
                SnackBarService.ShowSnack(AppResources.Report_Sim_MaxSession_Text, 3000, null,
                    AppResources.DisplayAlert_Default_Button_Confirm, null, 12, 51, 20, 20, 20);
                return;
            }

            // For an accepted pilot, the session type is taken from the pilot. ResetReportFields
            // then assigns the same wrapper again, which reruns the setter and resets answers and
            // validation marks.
            CheckSessionTypes();
            await ResetReportFields(selectedPilot);
        }

        /// <summary>
        /// Order matters: the catalogue is loaded and split into fields first, pilots and default
        /// answers follow, and the rules are attached last. IsBusy and LoadingText cover the whole
        /// load. LoadPilots sets IsBusy to false when it finishes, and it is set false again at the
        /// end.
        /// </summary>
        public override async Task InitializeAsync()
        {
            LoadingText = AppResources.Report_Sim_Loading;
            IsBusy = true;

            // The catalogue is loaded once. The lookups below compare Id as a string, which is why
            // each numeric literal is converted with ToString. An id that is not in the catalogue
            // leaves the matching property null.
            Question = (await _questionManagement.GetSIMAnswersAsync()).ToObservableCollection();

            Appendix9TelematicQuestion.Value = Question.FirstOrDefault(s => s.Id == 89.ToString());

            MissingElectronicDniQuestion.Value =
                SimCheckBoxQuestionMapper.ConvertCheckBoxQuestion(
                    Question.FirstOrDefault(s => s.Id == 90.ToString()));
            ErrorAesaQuestion =
                SimCheckBoxQuestionMapper.ConvertCheckBoxQuestion(
                    Question.FirstOrDefault(s => s.Id == 93.ToString()));
            PasswordDniQuestion.Value =
                SimCheckBoxQuestionMapper.ConvertCheckBoxQuestion(
                    Question.FirstOrDefault(s => s.Id == 94.ToString()));
            TreOrTraineeNoSpanishQuestion =
                SimCheckBoxQuestionMapper.ConvertCheckBoxQuestion(
                    Question.FirstOrDefault(s => s.Id == 97.ToString()));
            // Others is built locally with only a title, so it has no QuestionId. Its answer is
            // sent as report.Others text rather than as an answer entry.
            OthersQuestion = new SimCheckBoxQuestion()
            {
                QuestionTitle = AppResources.Report_Sim_Others_Title
            };

            LicensePhotos.Value = new ObservableCollection<AttachmentFile>();

            // The container's Questions list follows this order. The wrapped questions contribute
            // their Value, so the container and the wrappers share the same check-box objects.
            Appendix9TelematicSubQuestion.Value.Questions.Add(MissingElectronicDniQuestion.Value);
            Appendix9TelematicSubQuestion.Value.Questions.Add(ErrorAesaQuestion);
            Appendix9TelematicSubQuestion.Value.Questions.Add(PasswordDniQuestion.Value);
            Appendix9TelematicSubQuestion.Value.Questions.Add(TreOrTraineeNoSpanishQuestion);
            Appendix9TelematicSubQuestion.Value.Questions.Add(OthersQuestion);

            // Section 6 questions make up the OPC form. Each one holds sub-questions whose
            // selected answers are sent only when the OPC section is visible.
            OpcFormQuestions = SimMultipleAnswersQuestionMapper
                .ConvertMultipleAnswerQuestions(Question.Where(s => s.SectionId == 6).ToList()).ToObservableCollection();

            // Marks the first question of each distinct MinRequired value. For example,
            // MinRequired values [2, null, 2, 3] give the distinct set {2, null, 3}; null is
            // skipped, so the questions at index 0 and index 3 get IsFirstOfMinRequiredGroup.
            foreach (var minRequired in OpcFormQuestions.Select(q => q.Value.MinRequired).Distinct())
            {
                if (!minRequired.HasValue) continue;
                var firstOfGroup = OpcFormQuestions
                    .FirstOrDefault(q => q.Value.MinRequired == minRequired);
                if(firstOfGroup != null) 
                { 
                    firstOfGroup.Value.IsFirstOfMinRequiredGroup = true;
                }
            }

            CompetencesResultQuestions =
                SimMultipleAnswersQuestionMapper.ConvertMultipleAnswerQuestions(
                    Question.Where(c => c.SectionId == 2).ToList()).ToObservableCollection();

            // Writes the field directly with the collection the property already holds, so the
            // property and the field refer to one list.
            _competencesResultQuestions = CompetencesResultQuestions;

            SessionTypeQuestion.Value = Question.FirstOrDefault(s => s.Id == 7.ToString());
            BothSeatsCompletedQuestion.Value = Question.FirstOrDefault(s => s.Id == 42.ToString());
            Cm2SeatQuestion.Value = Question.FirstOrDefault(q => q.Id == 148.ToString());
            DeficiencyQuestion.Value = Question.FirstOrDefault(s => s.Id == 146.ToString());
            SimulatorQuestion = Question.FirstOrDefault(s => s.Id == (3).ToString());

            Appendix9ManeuversQuestions = SimMultipleAnswersQuestionMapper.ConvertMultipleAnswerQuestions(Question.Where(s => s.SectionId == 4).ToList()).ToObservableCollection();

            // Terms acceptance starts with an empty check box. AddValidations later requires it to
            // be checked.
            TermsAndConditionsPolicyQuestion = new ValidatableObject<SimCheckBoxQuestion>()
            {
                Value = new SimCheckBoxQuestion()
            };

            // Passing loadPilots true loads pilots for the current ReportDate and resets every
            // answer. AddValidations must come after it because it walks the question collections
            // filled above. It adds rules each time it runs, so it is called only here.
            await ResetReportFields(null, true);
            AddValidations();
            IsBusy = false;
        }

        /// <summary>
        /// Puts every answer back to its default for a new pilot. Both the SelectedPilot setter and
        /// ResetReportFields call it, and it requires InitializeAsync to have set the question
        /// Values it walks.
        /// </summary>
        private void InitializeQuestionValues()
        {
            Appendix9ManeuversQuestions.ForEach(q =>
            {
                q.Value.Answers.ForEach(a =>
                {
                    // Every Appendix 9 maneuver question starts with answer id 42 selected and all
                    // its other answers cleared.
                    a.IsSelected = a.Id == 42;
                });
            });

            OpcFormQuestions.ForEach(q =>
            {
                // Questions 120 and 136 start with no sub-answer selected, so their minimum-count
                // rule from AddValidations has to be met by hand. Every other OPC sub-question
                // starts with answer id 51 selected.
                if (q.Value.QuestionId == 136.ToString() || q.Value.QuestionId == 120.ToString())
                {
                    q.Value.Questions.ForEach(sq => sq.Value.Answers.ForEach(a => a.IsSelected = false));
                }
                else
                {
                    q.Value.Questions.ForEach(sq =>
                    {
                        sq.Value.Answers.ForEach(a =>
                        {
                            a.IsSelected = a.Id == 51;
                        });
                    });
                }

                // Recomputes IsMinRequiredMarked right after the defaults are set, so the flag
                // matches the new selection.
                CheckOpcFormsImage(q);
            });

            _competencesResultQuestions.ForEach(q =>
            {
                q.Value.Answers.ForEach(a => a.IsSelected = false);
                q.Value.Questions.ForEach(sq => sq.Value.Answers.ForEach(a => a.IsSelected = false));
            });

            LicensePhotos.Value.Clear();
            // Copies the pilot's details into editable wrappers. With no pilot selected, all three
            // become null.
            LicenseQuestion.Value = SelectedPilot?.Value?.License;
            RankQuestion.Value = SelectedPilot?.Value?.Rank;
            CrewIdQuestion.Value = SelectedPilot?.Value?.CrewId;

            BothSeatsCompletedQuestion.Value.Answers.ForEach(a => { a.IsSelected = false; });
            Cm2SeatQuestion.Value.Answers.ForEach(a => { a.IsSelected = false; });
            DeficiencyQuestion.Value.Answers.ForEach(a => { a.IsSelected = false; });

            ResetAppendix9TelematicSubQuestions();
            // Clearing Appendix9TelematicAnswer runs its setter, which hides the sub-questions.
            // Through the IsAppendix9TelematicSubQuestionsVisible setter, this clears them a
            // second time.
            Appendix9TelematicAnswer = null;
            BothSeatsCompletedAnswer = null;
            Cm2SeatAnswer = null;
        }

        /// <summary>
        /// Loads the pilots available on the given date. If the service returns null, the previous
        /// Pilots list stays. _lastReportDate is recorded in either case. If GetPilotsAsync throws,
        /// IsBusy stays true, and ReloadReportFields resets it in its catch block.
        /// </summary>
        private async Task LoadPilots(DateTime date)
        {
            IsBusy = true;
            LoadingText = AppResources.Report_Sim_Loading;
            var pilots = await _simPilotManagement.GetPilotsAsync(date);

            if (pilots != null)
            {
                // The logged-in user's crew id decides which pilots are listed first as the user's
                // own team.
                Pilots = FormatPilots(pilots, User.CrewData.CrewId).ToObservableCollection();
            }

            _lastReportDate = date;

            IsBusy = false;
        }

        /// <summary>
        /// Puts the trainer's own pilots first, in their original order, then all the others. The
        /// last team pilot's name gets the separator marker. For example, A(trainer 5), B(trainer
        /// 7), C(trainer 5) with trainerId 5 gives [A, C with the marker, B]. With no team pilots,
        /// no marker is added.
        /// </summary>
        private static IEnumerable<PilotSim> FormatPilots(IReadOnlyCollection<PilotSim> pilots, int trainerId)
        {
            List<PilotSim> formattedPilots = new List<PilotSim>();

            var teamPilots = pilots.Where(f => f.TrainerId == trainerId);
            var otherPilots = pilots.Except(teamPilots);

            formattedPilots.AddRange(teamPilots);

            var lastItem = formattedPilots.LastOrDefault();
            if (lastItem != null)
            {
                // The marker is appended to the Name value itself, so it becomes part of the text
                // the pilot list holds for that entry.
                lastItem.Name += "-- LineSeparator --";
                formattedPilots[formattedPilots.Count - 1] = lastItem;
            }

            formattedPilots.AddRange(otherPilots);

            return formattedPilots;
        }

        #endregion Questions & Pilots Loaders

        #region Navigation
        /// <summary>
        /// Asks for confirmation only when ExitValidation finds some entered data. Otherwise it
        /// goes straight back to the root page. Navigation errors on both paths are written to
        /// trace output and not shown to the user.
        /// </summary>
        private async Task CloseReport()
        {
            if (ExitValidation())
            {

                // The confirm action is an async lambda passed as Action. The dialog call
                // therefore finishes without waiting for the navigation it starts.
                await MessageService.ShowConfirmation(AppResources.Reports_Exit_Title,
                    AppResources.Reports_Exit_Message, AppResources.DisplayAlert_Default_Button_Cancel, null,
                    AppResources.DisplayAlert_Default_Button_Confirm, new Action(async () =>
                    {
                        try
                        {
                            await NavigationService.PopToRootPage(this);
                        }
                        catch (Exception e)
                        {
                            Trace.TraceInformation(e.ToString());
                        }
                    })).ConfigureAwait(true);
            }
            else
            {
                try
                {
                    await NavigationService.PopToRootPage(this);
                }
                catch (Exception e)
                {
                    Trace.TraceInformation(e.ToString());
                }
            }
        }
      
        #endregion Navigation

        #region Dialogs
        
        /// <summary>
        /// Runs after a competence grade changes. Choosing a different grade clears the
        /// sub-answers, and grades P, S- and G open a detail dialog. Confirming stores the grade as
        /// PreviousSelected; cancelling brings back the earlier sub-answers and grade. The
        /// aggregate competence is recomputed before the dialog and again after a cancel that rolls
        /// back.
        /// </summary>
        private async void ShowSimQuestionsDialog(SimMultipleAnswersQuestion simMultipleAnswersQuestion)
        {
            var selectedAnswer = simMultipleAnswersQuestion.Answers.FirstOrDefault(answer => answer.IsSelected);
            // This snapshot is taken before anything is cleared, so a cancel can bring back the
            // sub-answers that belonged to the grade chosen earlier.
            var oldPreviousSubQuestion = JsonConvert.SerializeObject(simMultipleAnswersQuestion.Questions);
            if (selectedAnswer == null) return;

            

            // Comparison is by title. Picking again the grade that was already confirmed keeps its
            // sub-answers, while any other grade starts with every sub-answer cleared.
            if (simMultipleAnswersQuestion.PreviousSelected?.Title != selectedAnswer.Title)
            {
                simMultipleAnswersQuestion.Questions.ForEach(sq => sq.Value.Answers.ForEach(a => a.IsSelected = false));
            }

            UpdateAggregateCompetence();

            // A second snapshot, taken after the clearing step. It is used when a cancel keeps the
            // same grade.
            var previousSubQuestions = JsonConvert.SerializeObject(simMultipleAnswersQuestion.Questions);

            // Only the grades titled P, S- and G open the detail dialog. Any other grade is
            // accepted at once and becomes PreviousSelected.
            if (selectedAnswer.Title.Equals("P") || selectedAnswer.Title.Equals("S-") || selectedAnswer.Title.Equals("G"))
            {
                await MessageService.ShowSimReportDialog(simMultipleAnswersQuestion, simMultipleAnswersQuestion.QuestionTitle, AppResources.DisplayAlert_Default_Button_Cancel,
                     new Action(() =>
                        {
                            // On cancel, the post-clear snapshot is restored first. If the grade
                            // equals the one confirmed earlier, it stays selected and the method
                            // stops. Otherwise the pre-clear snapshot is restored and the earlier
                            // grade is selected again. For example, with S confirmed, the user
                            // picks P and cancels: P is deselected, S's sub-answers return and S
                            // is selected. Deserializing replaces Questions with newly built
                            // objects.
                            simMultipleAnswersQuestion.Questions = JsonConvert
                                    .DeserializeObject<ObservableCollection<ValidatableObject<SimMultipleAnswersQuestion>>>(
                                        previousSubQuestions);

                            selectedAnswer.IsSelected = simMultipleAnswersQuestion.PreviousSelected?.Title == selectedAnswer.Title;

                            if (selectedAnswer.IsSelected) return;

                            simMultipleAnswersQuestion.Questions =
                                    JsonConvert.DeserializeObject<ObservableCollection<ValidatableObject<SimMultipleAnswersQuestion>>>(
                                        oldPreviousSubQuestion);

                            selectedAnswer = simMultipleAnswersQuestion.PreviousSelected;
                            if (selectedAnswer != null) selectedAnswer.IsSelected = true;
                            UpdateAggregateCompetence();
                        })
                    , AppResources.DisplayAlert_Default_Button_Confirm,
                    new Action(() => { simMultipleAnswersQuestion.PreviousSelected = selectedAnswer; }));
            }
            else
            {
                simMultipleAnswersQuestion.PreviousSelected = selectedAnswer;
            }
        }
      
        /// <summary>
        /// Derives the aggregate question, id 17, from the other competences. If any competence,
        /// the aggregate included, has a selected answer titled P, Answers[1] is selected and the
        /// aggregate is disabled. Otherwise Answers[0] is selected only when every other competence
        /// has exactly one selected answer. For example, with 5 other competences and 4 answered,
        /// Answers[0] is cleared; with all 5 answered, it is set.
        /// </summary>
        private void UpdateAggregateCompetence()
        {
            var aggregateQuestion = CompetencesResultQuestions.FirstOrDefault(q => q.Value.QuestionId == 17.ToString());

            var anyPoorGrade = CompetencesResultQuestions.Any(question => question.Value.Answers.Any(answer => answer.Title.Equals("P") && answer.IsSelected));

            var otherCompetencesCount = CompetencesResultQuestions.Count(c => c.Value.QuestionId != 17.ToString());
            var answeredCompetencesCount = CompetencesResultQuestions.Count(question => question.Value.Answers.Count(answer => answer.IsSelected) == 1 && question.Value.QuestionId != 17.ToString());

            if (!anyPoorGrade)
            {
                // While any P grade is present, Answers[0] is left as it was and only Answers[1]
                // and IsEnabled change. The indexing requires the aggregate question to exist with
                // at least two answers.
                aggregateQuestion.Value.Answers[0].IsSelected = otherCompetencesCount == answeredCompetencesCount;
            }

            aggregateQuestion.Value.Answers[1].IsSelected = anyPoorGrade;
            aggregateQuestion.Value.IsEnabled = !anyPoorGrade;
        }

        #endregion Dialogs

        #region OPC Image

        /// <summary>
        /// Counts the sub-questions whose answer id 51 is selected and compares the count with
        /// MinRequired, or with the number of sub-questions when MinRequired is null. For example,
        /// with 4 sub-questions and MinRequired 2, 3 marked gives IsMinRequiredMarked true. With
        /// MinRequired null, all 4 must be marked.
        /// </summary>
        private void CheckOpcFormsImage(ValidatableObject<SimMultipleAnswersQuestion> question)
        {
            var questions = question.Value.Questions;

            var counteQuestionsSelected =
                questions.Count(q => q.Value.Answers.Any(a => a.Id == 51 && a.IsSelected));
            var minimumRequired = question.Value.MinRequired ?? questions.Count;
            question.Value.IsMinRequiredMarked = counteQuestionsSelected >= minimumRequired;
            // Re-validates only a question that is already marked invalid, so an error clears once
            // enough sub-answers are marked.
            if (!question.IsValid) CheckMultipleQuestionsValid(question.Yield());
        }
        #endregion OPC Image

        #region Telematic Answers

        private void CheckAppendix9TelematicSubSectionVisibility(SimAnswer answer)
        {
            // Only answer id 45 opens the check-box group. Any other id, or null, closes it and,
            // through the property setter, clears its boxes.
            IsAppendix9TelematicSubQuestionsVisible = answer?.Id == 45;
        }

        #endregion Telematic Answers

        #region SessionType CheckSessionTypes

        /// <summary>
        /// Selects the session type answer whose title equals the first formatted session type of
        /// the selected pilot. No match, or an empty list, gives null, which hides the optional
        /// sections. Both callers have already checked that a pilot value is present.
        /// </summary>
        private void CheckSessionTypes()
        {
            var sessionType = _selectedPilot.Value.GetSimSessionTypesFormated();

            SessionTypeAnswer = SessionTypeQuestion.Value.Answers.FirstOrDefault(a => a.Title.Equals(sessionType.FirstOrDefault()));
        }

        #endregion SessionType CheckSessionTypes

        #region Visibility

        /// <summary>
        /// Maps one answer id to the section flags. Ids 8 and 10 show the OPC form; 10 also shows
        /// Appendix 9, the telematic question and license photos; 9 and 48 show only the Cm2 seat
        /// question. Ids 44 and the default branch only set or clear IsDeficiencyQuestionYes and
        /// leave the sections as they are.
        /// </summary>
        private void CheckVisibilities(SimAnswer answer)
        {
            // A null answer hides the sections here and then falls into the default branch of the
            // switch, which also clears IsDeficiencyQuestionYes. The Cm2 seat flag is left
            // unchanged.
            if (answer == null)
            {
                IsAppendix9TelematicQuestionVisible = false;
                IsLicensePhotosVisible = false;
                IsAppendix9SectionVisible = false;
                IsOPCFormSectionVisible = false;
                IsAppendix9TelematicSubQuestionsVisible = false;
            }

            switch (answer?.Id)
            {
                case 8:
                    IsAppendix9TelematicQuestionVisible = false;
                    IsAppendix9SectionVisible = false;
                    IsLicensePhotosVisible = false;
                    IsOPCFormSectionVisible = true;
                    IsAppendix9TelematicSubQuestionsVisible = false;
                    IsCm2SeatQuestionVisible = false;
                    break;
                case 10:
                    IsAppendix9TelematicQuestionVisible = true;

                    // The sub-questions reopen only if the telematic answer already chosen is id
                    // 45, so boxes ticked earlier are kept.
                    if (Appendix9TelematicAnswer?.Id == 45)
                    {
                        IsAppendix9TelematicSubQuestionsVisible = true;
                    }

                    IsAppendix9SectionVisible = true;
                    IsOPCFormSectionVisible = true;
                    IsCm2SeatQuestionVisible = false;
                    IsLicensePhotosVisible = true;
                    break;
                case 9:
                    IsAppendix9TelematicQuestionVisible = false;
                    IsLicensePhotosVisible = false;
                    IsAppendix9SectionVisible = false;
                    IsOPCFormSectionVisible = false;
                    IsAppendix9TelematicSubQuestionsVisible = false;
                    IsCm2SeatQuestionVisible = true;
                    break;
                case 48:
                    IsAppendix9TelematicQuestionVisible = false;
                    IsLicensePhotosVisible = false;
                    IsAppendix9SectionVisible = false;
                    IsOPCFormSectionVisible = false;
                    IsAppendix9TelematicSubQuestionsVisible = false;
                    IsCm2SeatQuestionVisible = true;
                    break;
                // Selecting answer id 44 opens the deficiency text and empties any text left from
                // before, so the user starts with a blank field.
                case 44:
                    IsDeficiencyQuestionYes = true;
                    if (DeficiencyTextAnswer != null && DeficiencyTextAnswer.Value != null)
                    {
                        DeficiencyTextAnswer.Value = null;
                    }
                    break;
                default:
                    IsDeficiencyQuestionYes = false;
                    break;
            }
        }

        #endregion Visibility

        #region SendReport

        /// <summary>
        /// Sets the sending text and busy state before validating. A valid report is built and
        /// sent, and the page then goes back to the root even if sending failed after showing the
        /// error alert. An invalid form shows a generic alert and stays open with its section-valid
        /// flags updated.
        /// </summary>
        private async void SendReportAsync()
        {
            LoadingText = string.Format(AppResources.Report_Sim_Sending, AppResources.Report_Sim_Title);
            IsBusy = true;
            if (ValidationReport())
            {
                try
                {
                    // CreateReport runs first and its request is then passed to the service. Any
                    // exception from building or sending ends in the same alert.
                    await _simReportManagement.SendReportAsync(await CreateReport()).ConfigureAwait(true);
                }
                catch (Exception e)
                {
                    await MessageService.ShowAlert(e);
                }

                await NavigationService.PopToRootPage(this);
            }
            else
            {
                await MessageService.ShowAlert(AppResources.Reports_Error_Message_Generic);
            }
            IsBusy = false;
        }

        /// <summary>
        /// Builds the request in a fixed order: general answers, competences and their sub-answers,
        /// notices, telematic answers, deficiency, Appendix 9, then OPC sub-answers. It expects
        /// ValidationReport to have passed, because several FirstOrDefault(...).Id reads assume an
        /// answer is selected. Visibility flags decide which optional groups are included.
        /// </summary>
        private async Task<Api.Entities.Request.SIMAnswersRequest.SimReportRequest> CreateReport()
        {
            var licensePhotosBase64 = new List<string>();

            if (_isLicensePhotosVisible)
            {
                // Each photo becomes a JSON string holding its name and its bytes in Base64.
                // Hidden photos are not sent at all and give an empty list.
                licensePhotosBase64 = LicensePhotos
                    .Value.Select(a => JsonConvert.SerializeObject( new FileImage
                    {
                        Path = a.Name,
                        File = Convert.ToBase64String(a.ByteArray)
                    })).ToList();
            }

            Api.Entities.Request.SIMAnswersRequest.SimReportRequest report = new Api.Entities.Request.SIMAnswersRequest.SimReportRequest
            {
                ReportDate = ReportDate.ToString(CultureInfo.InvariantCulture),
                SupervisorCrewId = User.CrewData.CrewId,
                SupervisedCrewId = CrewIdQuestion.Value.Value,
                SupervisedLicenseNumber = LicenseQuestion.Value,
                LicensePhotos = licensePhotosBase64,
                SupervisedEmail = SelectedPilot.Value.Email,
                SupervisedRank = RankQuestion.Value,
                SupervisedSignature = TraineeSignature.Value,
                SupervisorSignature = InstructorSignature.Value,
                Comments = ReportComments ?? string.Empty,
                CreatedOn = DateTime.Now,
                Module = SelectedPilot.Value.Module,
                Year = SelectedPilot.Value.Year,
                Session = SelectedPilot.Value.Session
              
            };

            var answers = new List<Api.Entities.Request.SIMAnswersRequest.SimReportAnswerRequest>
            {
                new Api.Entities.Request.SIMAnswersRequest.SimReportAnswerRequest
                {
                    // Question ids are strings in the catalogue but numbers in the request, so
                    // each one is parsed; a non-numeric id makes int.Parse throw.
                    QuestionId = int.Parse(SimulatorQuestion.Id), PossibleAnswerId = SimulatorAnswer.Value.Id
                },
                new Api.Entities.Request.SIMAnswersRequest.SimReportAnswerRequest
                {
                    QuestionId = int.Parse(BothSeatsCompletedQuestion.Value.Id),
                    PossibleAnswerId = BothSeatsCompletedQuestion.Value.Answers.FirstOrDefault(a => a.IsSelected).Id
                }
            };

            if (IsCm2SeatQuestionVisible)
            {
                // Sent only while the Cm2 seat question is visible, which matches when
                // ValidationReport checks it.
                answers.Add(new Api.Entities.Request.SIMAnswersRequest.SimReportAnswerRequest
                { QuestionId = int.Parse(Cm2SeatQuestion.Value.Id), PossibleAnswerId = Cm2SeatQuestion.Value.Answers.FirstOrDefault(a => a.IsSelected).Id });
            }

            answers.Add(new Api.Entities.Request.SIMAnswersRequest.SimReportAnswerRequest
            { QuestionId = int.Parse(SessionTypeQuestion.Value.Id), PossibleAnswerId = SessionTypeQuestion.Value.Answers.FirstOrDefault(a => a.IsSelected).Id });

            // Every competence contributes its first selected answer, including the aggregate
            // question derived by UpdateAggregateCompetence.
            answers.AddRange(
                CompetencesResultQuestions.Select(
                    q => new Api.Entities.Request.SIMAnswersRequest.SimReportAnswerRequest
                    {
                        QuestionId = int.Parse(q.Value.QuestionId),
                        PossibleAnswerId = q.Value.Answers.FirstOrDefault(a => a.IsSelected).Id
                    }));

            // Sub-questions can contribute several entries, one for each selected answer.
            // Unselected sub-questions add nothing.
            CompetencesResultQuestions.SelectMany(q => q.Value.Questions).ForEach(sq => sq.Value.Answers.ForEach(a =>
            {
                if (a.IsSelected)
                {
                    answers.Add(new Api.Entities.Request.SIMAnswersRequest.SimReportAnswerRequest
                    { QuestionId = int.Parse(sq.Value.QuestionId), PossibleAnswerId = a.Id });
                }
            }));

            // Each picker can hold several selected answers, and each becomes its own entry under
            // the picker's question id. A picker with no selection list adds nothing.
            foreach (var notice in NoticesQuestions)
            {
                if (notice.SelectedAnswers != null)
                    foreach (SimPickerAnswer selectedAnswer in notice.SelectedAnswers)
                    {
                        answers.Add(new Api.Entities.Request.SIMAnswersRequest.SimReportAnswerRequest()
                        {
                            QuestionId = int.Parse(notice.QuestionId),
                            PossibleAnswerId = selectedAnswer.Id

                        });
                    }
            }

            if (IsAppendix9TelematicQuestionVisible)
            {
                answers.Add(new Api.Entities.Request.SIMAnswersRequest.SimReportAnswerRequest
                {
                    QuestionId = int.Parse(Appendix9TelematicQuestion.Value.Id),
                    PossibleAnswerId = Appendix9TelematicAnswer.Id
                });
            }

            if (IsAppendix9TelematicSubQuestionsVisible)
            {
                // A ticked parent box is sent with answer id 49. Its ticked children follow as
                // separate entries under their own question ids.
                if (MissingElectronicDniQuestion.Value.IsChecked)
                {
                    answers.Add(new Api.Entities.Request.SIMAnswersRequest.SimReportAnswerRequest
                    {
                        QuestionId = int.Parse(MissingElectronicDniQuestion.Value.QuestionId),
                        PossibleAnswerId = 49
                    });

                    // Only ticked children pass the filter, so the conditional always yields 49
                    // here.
                    MissingElectronicDniQuestion.Value.Questions.Where(m => m.IsChecked).ForEach(sq =>
                    {
                        answers.Add(new Api.Entities.Request.SIMAnswersRequest.SimReportAnswerRequest
                        {
                            QuestionId = int.Parse(sq.QuestionId),
                            PossibleAnswerId = sq.IsChecked ? 49 : 50
                        });
                    });
                }

                if (ErrorAesaQuestion.IsChecked)
                {
                    answers.Add(new Api.Entities.Request.SIMAnswersRequest.SimReportAnswerRequest
                    {
                        QuestionId = int.Parse(ErrorAesaQuestion.QuestionId),
                        PossibleAnswerId = 49
                    });
                }

                if (PasswordDniQuestion.Value.IsChecked)
                {
                    answers.Add(new Api.Entities.Request.SIMAnswersRequest.SimReportAnswerRequest
                    {
                        QuestionId = int.Parse(PasswordDniQuestion.Value.QuestionId),
                        PossibleAnswerId = 49
                    });

                    PasswordDniQuestion.Value.Questions.Where(m => m.IsChecked).ForEach(sq =>
                    {
                        answers.Add(new Api.Entities.Request.SIMAnswersRequest.SimReportAnswerRequest
                        {
                            QuestionId = int.Parse(sq.QuestionId),
                            PossibleAnswerId = sq.IsChecked ? 49 : 50
                        });
                    });
                }

                if (TreOrTraineeNoSpanishQuestion.IsChecked)
                {
                    answers.Add(new Api.Entities.Request.SIMAnswersRequest.SimReportAnswerRequest
                    {
                        QuestionId = int.Parse(TreOrTraineeNoSpanishQuestion.QuestionId),
                        PossibleAnswerId = 49
                    });
                }

                // Others has no question id, so its text goes into report.Others instead of the
                // answer list.
                if (OthersQuestion.IsChecked)
                {
                    report.Others = OtherTextTelematicAnswer.Value;
                }
            }

            answers.Add(new Api.Entities.Request.SIMAnswersRequest.SimReportAnswerRequest
            { QuestionId = int.Parse(DeficiencyQuestion.Value.Id), PossibleAnswerId = DeficiencyQuestion.Value.Answers.FirstOrDefault(a => a.IsSelected).Id });
            // The deficiency text is attached only when the selected answer's title is exactly
            // "YES". Any other title sends the answer alone.
            if (DeficiencyQuestion.Value.Answers.FirstOrDefault(a => a.IsSelected)?.Title == "YES")
            {
                report.DeficiencyText = DeficiencyTextAnswer.Value;
            }

            if (IsAppendix9SectionVisible)
            {
                answers.AddRange(
                Appendix9ManeuversQuestions.Select(
                    q => new Api.Entities.Request.SIMAnswersRequest.SimReportAnswerRequest
                    {
                        QuestionId = int.Parse(q.Value.QuestionId),
                        PossibleAnswerId = q.Value.Answers.FirstOrDefault(a => a.IsSelected).Id
                    }));
            }

            if (IsOPCFormSectionVisible)
            {
                // Only selected sub-answers of the OPC questions are sent. The parent OPC
                // questions themselves send no entry.
                OpcFormQuestions.SelectMany(q => q.Value.Questions).ForEach(sq => sq.Value.Answers.ForEach(sqa =>
                {
                    if (sqa.IsSelected)
                    {
                        answers.Add(new Api.Entities.Request.SIMAnswersRequest.SimReportAnswerRequest
                        { QuestionId = int.Parse(sq.Value.QuestionId), PossibleAnswerId = sqa.Id });
                    }
                }));
            }

            report.Answers = answers;

            // Nothing above waits on anything, so the task finishes at once with the built
            // request.
            return await Task.FromResult(report).ConfigureAwait(true);
        }

        #endregion SendReport

        #region Reset / Initialize

        /// <summary>
        /// Unticks every telematic box, including the wrapped parents' children, and empties the
        /// Others text. Called when the group is hidden and when a new pilot's defaults are
        /// applied.
        /// </summary>
        private void ResetAppendix9TelematicSubQuestions()
        {
            MissingElectronicDniQuestion.Value.IsChecked = false;
            MissingElectronicDniQuestion.Value.Questions.ForEach(a => { a.IsChecked = false; });

            ErrorAesaQuestion.IsChecked = false;

            PasswordDniQuestion.Value.IsChecked = false;
            PasswordDniQuestion.Value.Questions.ForEach(a => { a.IsChecked = false; });

            TreOrTraineeNoSpanishQuestion.IsChecked = false;

            OthersQuestion.IsChecked = false;
            OtherTextTelematicAnswer.Value = string.Empty;
        }

        /// <summary>
        /// Deselects all Cm2 seat answers and clears the separately held answer, so the question is
        /// unanswered.
        /// </summary>
        private void ResetCm2SeatQuestion()
        {
            Cm2SeatQuestion.Value.Answers.ForEach(a => { a.IsSelected = false; });
            Cm2SeatAnswer = null;
        }

        /// <summary>
        /// Returns a new empty pilot wrapper with its own not-null rule. AddValidations gave that
        /// rule only to the first wrapper, so each replacement needs its own. If the old wrapper
        /// held a pilot, SessionTypeAnswer is cleared, which hides the optional sections through
        /// CheckVisibilities.
        /// </summary>
        private ValidatableObject<PilotSim> ResetPilot(ValidatableObject<PilotSim> pilot)
        {
            var validatableObject = new ValidatableObject<PilotSim>();

            validatableObject.Validations.Add(new ObjectIsNotNullRule<PilotSim>
            {
                ValidationMessage = AppResources.Report_Sim_Error_EmptySelect
            });

            if (pilot != null)
            {
                if (pilot.Value != null)
                {
                    SessionTypeAnswer = null;
                }
            }
            return validatableObject;
        }

        /// <summary>
        /// Clears the comments, both signatures, the terms box and the deficiency answer and text.
        /// DeficiencyAnswer set to null skips CheckVisibilities, so IsDeficiencyQuestionYes is
        /// reset directly here.
        /// </summary>
        private void ResetRemarksAndRecommendations()
        {
            ReportComments = null;
            if (InstructorSignature != null) InstructorSignature.Value = null;
            if (TraineeSignature != null) TraineeSignature.Value = null;
            if (TermsAndConditionsPolicyQuestion != null && TermsAndConditionsPolicyQuestion.Value != null) TermsAndConditionsPolicyQuestion.Value.IsChecked = false;

            DeficiencyAnswer = null;
            if (DeficiencyTextAnswer != null) DeficiencyTextAnswer.Value = null;
            IsDeficiencyQuestionYes = false;

        }

        /// <summary>
        /// Shared reset path for startup, pilot changes and date changes. It installs the given
        /// pilot wrapper, optionally reloads pilots for ReportDate and the selected simulator, then
        /// resets answers, remarks and every validation mark in that order.
        /// </summary>
        private async Task ResetReportFields(ValidatableObject<PilotSim> selectedPilot = null,
            bool loadPilots = false)
        {
            if (selectedPilot != null) SelectedPilot = selectedPilot;
            // Removing before adding keeps exactly one subscription on the current wrapper, even
            // when the same wrapper comes back through this method several times.
            SelectedPilot.PropertyChanged -= SelectedPilotPropertyChanged; // Remove if exists
            SelectedPilot.PropertyChanged += SelectedPilotPropertyChanged; // Add new one

            if (loadPilots)
            {
                // A new pilot list belongs to a new date, so the simulator choice is cleared along
                // with it.
                if (SimulatorAnswer != null) SimulatorAnswer.Value = null;
                await LoadPilots(ReportDate);
            }

            InitializeQuestionValues();
            ResetRemarksAndRecommendations();
            ResetValidationsIsValid();
        }

        /// <summary>
        /// Runs when the report date changes. It replaces the pilot with an empty wrapper and
        /// reloads pilots for the new date. Because it is async void, errors are caught here, and
        /// IsBusy is reset since LoadPilots may have left it true.
        /// </summary>
        private async void ReloadReportFields()
        {
            try
            {
                await ResetReportFields(ResetPilot(SelectedPilot), true);
            }
            catch (Exception e)
            {
                IsBusy = false;
                await MessageService.ShowAlert(e);
            }
        }

        /// <summary>
        /// Attaches every rule exactly once, to the wrappers that exist after InitializeAsync.
        /// Wrappers created later, such as those from ResetPilot, get their rules where they are
        /// built. Calling this again would add duplicate rules.
        /// </summary>
        private void AddValidations()
        {
            _rankQuestion.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.Report_Sim_Error_EmptySelect
            });

            _licenseQuestion.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.Report_Sim_Error_EmptyText
            });

            // License photos accept at most 3 files, checked when adding, and need at least 2
            // files to pass validation, so a valid set holds 2 or 3 photos.
            _licensePhotos.CanAddItemRule = new CanAddItemFilePickerOnMaxItemsRule<ObservableCollection<AttachmentFile>>
            {
                MaxItemsCount = 3,
                ValidationMessage = AppResources.Report_Sim_License_Max_Photos
            };

            _licensePhotos.Validations.Add(new MinItemsFilePickerRule<ObservableCollection<AttachmentFile>>
            {
                MinItemsCount = 2,
                ValidationMessage = AppResources.Report_Sim_License_Photos
            });

            _crewIdQuestion.Validations.Add(new IsNotNullOrEmptyRule<int?>
            {
                ValidationMessage = AppResources.Report_Sim_Error_EmptyText
            });

            _sessionTypeQuestion.Validations.Add(new SimQuestionSelectedRule<SimQuestion>()
            {
                ValidationMessage = AppResources.Report_Sim_Error_EmptySelect
            });

            _bothSeatsCompletedQuestion.Validations.Add(new SimQuestionSelectedRule<SimQuestion>()
            {
                ValidationMessage = AppResources.Report_Sim_Error_EmptySelect
            });

            _cm2SeatQuestion.Validations.Add(new SimQuestionSelectedRule<SimQuestion>()
            {
                ValidationMessage = AppResources.Report_Sim_Error_EmptySelect
            });

            _deficiencyQuestion.Validations.Add(new SimQuestionSelectedRule<SimQuestion>()
            {
                ValidationMessage = AppResources.Report_Sim_Error_EmptySelect
            });

            _appendix9TelematicQuestion.Validations.Add(new SimQuestionSelectedRule<SimQuestion>()
            {
                ValidationMessage = AppResources.Report_Sim_Error_EmptySelect
            });

            _appendix9TelematicSubQuestion.Validations.Add(new SimCheckBoxMultipleCheckedRule<SimCheckBoxQuestion>()
            {
                ValidationMessage = AppResources.Report_Sim_Error_EmptySelect
            });

            _deficiencyTextAnswer.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.Report_Sim_Error_EmptyText
            });

            _missingElectronicDniQuestion.Validations.Add(new SimCheckBoxMultipleCheckedRule<SimCheckBoxQuestion>()
            {
                ValidationMessage = AppResources.Report_Sim_Error_EmptySelect
            });

            _passwordDniQuestion.Validations.Add(new SimCheckBoxMultipleCheckedRule<SimCheckBoxQuestion>()
            {
                ValidationMessage = AppResources.Report_Sim_Error_EmptySelect
            });

            _otherTextTelematicAnswer.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.Report_Sim_Error_EmptyText
            });

            _termsAndConditionsPolicyQuestion.Validations.Add(new SimCheckBoxCheckedRule<SimCheckBoxQuestion>
            {
                ValidationMessage = AppResources.Report_Sim_Error_TermsAndConditions
            });

            _instructorSignature.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.Report_Sim_Error_EmptyText
            });

            _traineeSignature.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.Report_Sim_Error_EmptyText
            });

            _selectedPilot.Validations.Add(new ObjectIsNotNullRule<PilotSim>()
            {
                ValidationMessage = AppResources.Report_Sim_Error_EmptySelect
            });

            _simulatorAnswer.Validations.Add(new ObjectIsNotNullRule<SimAnswer>()
            {
                ValidationMessage = AppResources.Report_Sim_Error_EmptySelect
            });

            // Each competence, the aggregate included, needs exactly the rule's count of 1
            // selected answer to pass.
            foreach (var question in _competencesResultQuestions)
            {
                question.Validations.Add(new SimMultipleAnswersQuestionSelectedRule<SimMultipleAnswersQuestion>(1)
                {
                    ValidationMessage = AppResources.Report_Sim_Error_EmptySelect
                });
            }

            // Only OPC questions 120 and 136 get a minimum-count rule, and only when they define
            // MinRequired. For example, MinRequired 2 requires at least two sub-questions marked
            // with answer id 51. Other OPC questions have no rules, so they always pass
            // CheckMultipleQuestionsValid.
            foreach (var question in _opcFormQuestions.Where(question => Convert.ToInt32(question.Value.QuestionId) == 120 || Convert.ToInt32(question.Value.QuestionId) == 136).ToList())
            {
                if (question.Value.MinRequired != null)
                    question.Validations.Add(new SimMultipleQuestionsAnsweredsSelectedRule<SimMultipleAnswersQuestion>
                    (51, question.Value.MinRequired.Value)
                    {
                        ValidationMessage = string.Format(AppResources.Report_Sim_Error_MinRequired, question.Value.MinRequired.Value)
                    });


            }

            // Every Appendix 9 maneuver question needs one selected answer.
            // InitializeQuestionValues preselects one, so these pass unless the user clears it.
            foreach (var question in _appendix9ManeuversQuestions)
            {
                question.Validations.Add(new SimMultipleAnswersQuestionSelectedRule<SimMultipleAnswersQuestion>(1)
                {
                    ValidationMessage = AppResources.Report_Sim_Error_EmptySelect
                });

                
            }
        }

        #endregion Reset / Initialize

        #region Validations

        /// <summary>
        /// Validates everything visible and sets the four section-valid flags for the view. Every
        /// flag starts true, so a field that is hidden and therefore skipped counts as valid. Both
        /// the section flags and the returned result are combined with &amp;&amp;, so one failing
        /// field fails its section and the whole report.
        /// </summary>
        private bool ValidationReport()
        {
            var simulatorAnswer = true;
            var selectedPilot = true;
            var rankQuestion = true;
            var licenseQuestion = true;
            var crewIdQuestion = true;
            var sessionTypeQuestion = true;
            var bothSeatsCompletedQuestion = true;
            var appendix9TelematicQuestion = true;
            var appendix9TelematicSubQuestion = true;
            var missingElectronicDniQuestion = true;
            var passwordDniQuestion = true;
            var otherTextTelematicAnswer = true;
            var competenceRecommendationResultQuestion = true;
            var opcFormQuestion = true;
            var appendix9ManeuversQuestion = true;
            var termsAndConditionsPolicyQuestion = true;
            var instructorSignature = true;
            var traineeSignature = true;
            var deficiencyQuestion = true;
            var deficiencyTextAnswer = true;

            var cm2SeatQuestion = true;

            var licensePhotos = true;

            // These calls run before any result is combined, so every visible field is marked, not
            // only the first one that fails.
            simulatorAnswer = _simulatorAnswer.Validate();
            selectedPilot = _selectedPilot.Validate();
            rankQuestion = _rankQuestion.Validate();
            if (_isLicensePhotosVisible) licensePhotos = _licensePhotos.Validate();
            licenseQuestion = _licenseQuestion.Validate();
            crewIdQuestion = _crewIdQuestion.Validate();
            sessionTypeQuestion = _sessionTypeQuestion.Validate();
            bothSeatsCompletedQuestion = _bothSeatsCompletedQuestion.Validate();

            if (IsCm2SeatQuestionVisible)
                cm2SeatQuestion = _cm2SeatQuestion.Validate();

            if (IsAppendix9TelematicQuestionVisible)
                appendix9TelematicQuestion = _appendix9TelematicQuestion.Validate();

            competenceRecommendationResultQuestion = CheckMultipleQuestionsValid(_competencesResultQuestions);

            if (IsOPCFormSectionVisible)
                opcFormQuestion = CheckMultipleQuestionsValid(_opcFormQuestions);

            if (_isAppendix9SectionVisible)
                appendix9ManeuversQuestion = CheckMultipleQuestionsValid(_appendix9ManeuversQuestions);

            termsAndConditionsPolicyQuestion = _termsAndConditionsPolicyQuestion.Validate();
            instructorSignature = _instructorSignature.Validate();
            traineeSignature = _traineeSignature.Validate();
            deficiencyQuestion = _deficiencyQuestion.Validate();

            if (IsAppendix9TelematicSubQuestionsVisible)
            {
                appendix9TelematicSubQuestion = _appendix9TelematicSubQuestion.Validate();

                // Within a visible group, an unticked parent box has its wrapper marked valid
                // directly, so an error shown earlier disappears once the box is unticked.
                if (MissingElectronicDniQuestion.Value.IsChecked)
                    missingElectronicDniQuestion = _missingElectronicDniQuestion.Validate();
                else MissingElectronicDniQuestion.IsValid = true;

                if (PasswordDniQuestion.Value.IsChecked) passwordDniQuestion = _passwordDniQuestion.Validate();
                else PasswordDniQuestion.IsValid = true;

                if (OthersQuestion.IsChecked) otherTextTelematicAnswer = _otherTextTelematicAnswer.Validate();
                else OtherTextTelematicAnswer.IsValid = true;
            }

            // The general flag also covers the telematic check boxes. Sub-questions and photos are
            // added below only while visible, so hidden groups cannot fail the section.
            IsGeneralSectionValid = simulatorAnswer && selectedPilot && rankQuestion && licenseQuestion && crewIdQuestion
                                    && sessionTypeQuestion && bothSeatsCompletedQuestion
                                    && appendix9TelematicQuestion
                                    && missingElectronicDniQuestion && passwordDniQuestion
                                    && cm2SeatQuestion;



            if (IsAppendix9TelematicSubQuestionsVisible)
            {
                IsGeneralSectionValid = IsGeneralSectionValid && appendix9TelematicSubQuestion;
            }

            if (_isLicensePhotosVisible)
            {
                IsGeneralSectionValid = IsGeneralSectionValid && licensePhotos;
            }

            IsCompetencesSectionValid = competenceRecommendationResultQuestion;
            IsOPCFormSectionValid = opcFormQuestion;

            // The text is required only when the deficiency question passes and its selected
            // answer is titled "YES". In every other case the text wrapper is marked valid so no
            // error remains on it.
            if (deficiencyQuestion)
            {
                if (DeficiencyQuestion.Value.Answers.FirstOrDefault(a => a.IsSelected)?.Title == "YES")
                {
                    deficiencyTextAnswer = _deficiencyTextAnswer.Validate();

                }
                else
                {
                    DeficiencyTextAnswer.IsValid = true;
                }
            }
            else
            {
                DeficiencyTextAnswer.IsValid = true;
            }

            IsRemarksSectionValid = termsAndConditionsPolicyQuestion && instructorSignature
                                    && traineeSignature && deficiencyQuestion
                                    && deficiencyTextAnswer;

            // The result includes Appendix 9 maneuvers and the Others text, which no section flag
            // covers.
            return simulatorAnswer && selectedPilot && rankQuestion && licenseQuestion && licensePhotos && crewIdQuestion
                   && sessionTypeQuestion && bothSeatsCompletedQuestion  && cm2SeatQuestion
                   && appendix9TelematicQuestion && competenceRecommendationResultQuestion && opcFormQuestion
                   && appendix9ManeuversQuestion && termsAndConditionsPolicyQuestion && instructorSignature
                   && traineeSignature && deficiencyQuestion && deficiencyTextAnswer && appendix9TelematicSubQuestion
                   && missingElectronicDniQuestion && passwordDniQuestion && otherTextTelematicAnswer;
        }

        /// <summary>
        /// Decides whether leaving the form needs confirmation. For each field it asks whether any
        /// rule's Check returns true for the current value, then ORs all fields, so one such field
        /// is enough. Optional fields start false and are checked only while visible, so hidden
        /// groups never count. Like ValidationReport, it also marks hidden child wrappers valid.
        /// </summary>
        private bool ExitValidation()
        {
            var opcFormQuestion = false;
            var appendix9TelematicQuestion = false;
            var appendix9ManeuversQuestion = false;
            var appendix9TelematicSubQuestion = false;
            var missingElectronicDniQuestion = false;
            var passwordDniQuestion = false;
            var otherTextTelematicAnswer = false;
            var deficiencyTextAnswer = false;
            var cm2SeatQuestion = false;

            // Check is called on each rule with the raw value and does not go through Validate.
            var simulatorAnswer = _simulatorAnswer.Validations.Select(v => v.Check(_simulatorAnswer.Value)).Any(a => a);
            var selectedPilot = _selectedPilot.Validations.Select(v => v.Check(_selectedPilot.Value)).Any(a => a);
            var rankQuestion = _rankQuestion.Validations.Select(v => v.Check(_rankQuestion.Value)).Any(a => a);
            var licenseQuestion = _licenseQuestion.Validations.Select(v => v.Check(_licenseQuestion.Value)).Any(a => a);
            var crewIdQuestion = _crewIdQuestion.Validations.Select(v => v.Check(_crewIdQuestion.Value)).Any(a => a);
            var sessionTypeQuestion = _sessionTypeQuestion.Validations
                .Select(v => v.Check(_sessionTypeQuestion.Value)).Any(a => a);
            var bothSeatsCompletedQuestion = _bothSeatsCompletedQuestion.Validations
                .Select(v => v.Check(_bothSeatsCompletedQuestion.Value)).Any(a => a);

            if (IsCm2SeatQuestionVisible)
                cm2SeatQuestion = _cm2SeatQuestion.Validations
                   .Select(v => v.Check(_cm2SeatQuestion.Value)).Any(a => a);

            if (IsAppendix9TelematicQuestionVisible)
                appendix9TelematicQuestion = _appendix9TelematicQuestion.Validations
                    .Select(v => v.Check(_appendix9TelematicQuestion.Value)).Any(a => a);

            var competenceRecommendationResultQuestion = CheckMultipleQuestionsFilled(_competencesResultQuestions);

            if (IsOPCFormSectionVisible)
                opcFormQuestion = CheckMultipleQuestionsFilled(_opcFormQuestions);

            if (_isAppendix9SectionVisible)
                appendix9ManeuversQuestion = CheckMultipleQuestionsFilled(_appendix9ManeuversQuestions);

            var termsAndConditionsPolicyQuestion = _termsAndConditionsPolicyQuestion.Validations
                .Select(v => v.Check(_termsAndConditionsPolicyQuestion.Value)).Any(a => a);

            var instructorSignature = _instructorSignature.Validations
                .Select(v => v.Check(_instructorSignature.Value)).Any(a => a);

            var traineeSignature = _traineeSignature.Validations
                .Select(v => v.Check(_traineeSignature.Value)).Any(a => a);

            var deficiencyQuestion =
                _deficiencyQuestion.Validations.Select(v => v.Check(_deficiencyQuestion.Value)).Any(a => a);



            if (IsAppendix9TelematicSubQuestionsVisible)
            {
                appendix9TelematicSubQuestion = _appendix9TelematicSubQuestion.Validations
                    .Select(v => v.Check(_appendix9TelematicSubQuestion.Value))
                    .Any(a => a);

                if (MissingElectronicDniQuestion.Value.IsChecked)
                    missingElectronicDniQuestion = _missingElectronicDniQuestion.Validations
                        .Select(v => v.Check(_missingElectronicDniQuestion.Value)).Any(a => a);
                else MissingElectronicDniQuestion.IsValid = true;

                if (PasswordDniQuestion.Value.IsChecked)
                    passwordDniQuestion = _passwordDniQuestion.Validations
                        .Select(v => v.Check(_passwordDniQuestion.Value)).Any(a => a);
                else PasswordDniQuestion.IsValid = true;

                if (OthersQuestion.IsChecked)
                    otherTextTelematicAnswer = _otherTextTelematicAnswer.Validations
                        .Select(v => v.Check(_otherTextTelematicAnswer.Value)).Any(a => a);
                else OtherTextTelematicAnswer.IsValid = true;
            }

            // The deficiency text counts only when the question's rule check is true and "YES" is
            // selected. In the other cases the text wrapper is marked valid, as in
            // ValidationReport.
            if (deficiencyQuestion)
            {
                if (DeficiencyQuestion.Value.Answers.FirstOrDefault(a => a.IsSelected)?.Title == "YES")
                {
                    deficiencyTextAnswer = _deficiencyTextAnswer.Validations
                        .Select(v => v.Check(_deficiencyTextAnswer.Value)).Any(a => a);
                }
                else
                {
                    DeficiencyTextAnswer.IsValid = true;
                }
            }
            else
            {
                DeficiencyTextAnswer.IsValid = true;
            }

            return simulatorAnswer || selectedPilot || rankQuestion || licenseQuestion
                   || crewIdQuestion || sessionTypeQuestion || bothSeatsCompletedQuestion || cm2SeatQuestion || appendix9TelematicQuestion
                   || competenceRecommendationResultQuestion || opcFormQuestion || appendix9ManeuversQuestion
                   || termsAndConditionsPolicyQuestion || instructorSignature || traineeSignature
                   || deficiencyQuestion || appendix9TelematicSubQuestion || missingElectronicDniQuestion
                   || passwordDniQuestion || otherTextTelematicAnswer || deficiencyTextAnswer;
        }

        /// <summary>
        /// Marks one wrapper valid, the same step that ResetValidationsIsValid applies field by
        /// field.
        /// </summary>
        private void ResetIsValid<T>(ValidatableObject<T> value)
        {
            value.IsValid = true;
        }

        /// <summary>
        /// Clears every error mark after a reset, so a new pilot or date starts with no errors
        /// shown. The three question lists are cleared item by item.
        /// </summary>
        private void ResetValidationsIsValid()
        {
            SimulatorAnswer.IsValid = true;
            SelectedPilot.IsValid = true;
            RankQuestion.IsValid = true;
            LicenseQuestion.IsValid = true;
            CrewIdQuestion.IsValid = true;
            SessionTypeQuestion.IsValid = true;
            BothSeatsCompletedQuestion.IsValid = true;
            Appendix9TelematicQuestion.IsValid = true;
            TermsAndConditionsPolicyQuestion.IsValid = true;
            InstructorSignature.IsValid = true;
            TraineeSignature.IsValid = true;
            DeficiencyQuestion.IsValid = true;
            DeficiencyTextAnswer.IsValid = true;


            ResetMultipleQuestionsValid(CompetencesResultQuestions);
            ResetMultipleQuestionsValid(OpcFormQuestions);
            ResetMultipleQuestionsValid(Appendix9ManeuversQuestions);

            Appendix9TelematicSubQuestion.IsValid = true;
            MissingElectronicDniQuestion.IsValid = true;
            PasswordDniQuestion.IsValid = true;
            OtherTextTelematicAnswer.IsValid = true;
        }

        /// <summary>
        /// ORs rule checks over all questions. An empty sequence gives false, and any single rule
        /// check that returns true gives true.
        /// </summary>
        private static bool CheckMultipleQuestionsFilled(
            IEnumerable<ValidatableObject<SimMultipleAnswersQuestion>> simMultipleAnswersQuestions)
        {
            var questionsFilled = false;

            foreach (var simMultipleAnswersQuestion in simMultipleAnswersQuestions)
            {
                questionsFilled |= simMultipleAnswersQuestion
                    .Validations.Select(v => v.Check(simMultipleAnswersQuestion.Value)).Any(a => a);
            }

            return questionsFilled;
        }

        /// <summary>
        /// An empty sequence gives true. Because &amp;= evaluates its right side every time, every
        /// question is validated and marked even after one has failed.
        /// </summary>
        private static bool CheckMultipleQuestionsValid(
            IEnumerable<ValidatableObject<SimMultipleAnswersQuestion>> simMultipleAnswersQuestions)
        {
            var isValid = true;

            foreach (var simMultipleAnswersQuestion in simMultipleAnswersQuestions)
            {
                isValid &= simMultipleAnswersQuestion.Validate();
            }

            return isValid;
        }

        /// <summary>
        /// Marks every question in the list valid, which clears its error display without running
        /// its rules.
        /// </summary>
        private static void ResetMultipleQuestionsValid(
            IEnumerable<ValidatableObject<SimMultipleAnswersQuestion>> simMultipleAnswersQuestions)
        {
            foreach (var simMultipleAnswersQuestion in simMultipleAnswersQuestions)
            {
                simMultipleAnswersQuestion.IsValid = true;
            }
        }

        #endregion Validations
    }
}
