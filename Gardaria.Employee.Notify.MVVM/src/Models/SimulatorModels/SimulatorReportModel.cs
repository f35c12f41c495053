/*
 * Holds the form state for a simulator session report: a trainee picker, a session date, license
 * photo attachments and five question sections supplied as a list. The constructor sets up a
 * placeholder general section and the fixed validatable fields. LoadQuestions then picks the
 * sections and specific questions out by code, and HandleTraineeSelected resets answers and
 * tailors defaults and visibility to the trainee's session type. The Check*Change and
 * Check*Complete methods drive each section's HasChanges, IsValid and IsCompleted flags for the
 * view, Validate runs the rules, and ToEntity turns the filled form into a SimulatorReport.
 * HandleTraineeSelected only resets until LoadQuestions has run, and ToEntity depends on the
 * questions LoadQuestions located.
 */
using MvvmCross.ViewModels;
using Gardaria.Employee.Entities.DataModel.Users;
using Gardaria.Employee.Services.Validation;
using Gardaria.Employee.MVVM.Validation.Rules;
using System.Collections.Generic;
using Gardaria.Employee.Notify.Entities.DataModel.Simulator;
using System.Linq;
using Gardaria.Employee.MVVM.Validation.FilePickerValidation;
using System;
using Gardaria.Employee.Notify.MVVM.Validation.Reports.SimulatorReport;
using Gardaria.Employee.MVVM.Models.Utils;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Notify.MVVM.Models.SimulatorModels
{
    public class SimulatorReportModel : MvxNotifyPropertyChanged
    {
        /// <summary>
        /// Photo count bounds for LicenseImages: MinFiles feeds the minimum-items validation rule
        /// and MaxFiles the rule that stops further additions, and each is also formatted into its
        /// error message.
        /// </summary>
        private const int MinFiles = 2;
        private const int MaxFiles = 3;

        private bool _isTraineeSelected;
        private bool _isDeficiencyQuestionYes;
        /// <summary>
        /// Set together from the selected trainee's session type in HandleTraineeSelected; a "SBTL"
        /// session turns on both IsSbtlSessionType and IsSbtxSessionType.
        /// </summary>
        private bool _isEvalSessionType;
        private bool _isSbtlSessionType;
        private bool _isSbtaSessionType;
        private bool _isSbtxSessionType;
        private bool _isCompetencesVisible;

        private IEnumerable<SimulatorReportSecctionModel> _sections;
        /// <summary>
        /// Replaced by LoadQuestions; only GeneralSection gets a placeholder instance in the
        /// constructor, so the others stay null until questions are loaded.
        /// </summary>
        private SimulatorReportSecctionModel _generalSection = default!;
        private SimulatorReportSecctionModel _competencesSection = default!;
        private SimulatorReportSecctionModel _trainingDescriptionSection = default!;
        private SimulatorReportSecctionModel _noticesSection = default!;
        private SimulatorReportSecctionModel _remarksAndRecomendationsSection = default!;

        private IEnumerable<Trainee> _trainees;

        private ValidatableObject<Trainee> _selectedTrainee;
        private ValidatableObject<DateTime?> _simulatorDate;

        /// <summary>
        /// Question references taken from the general section by LoadQuestions;
        /// HandleTraineeSelected preselects their answers from the trainee's qualifications.
        /// </summary>
        private SimulatorReportQuestionModel _cm2Seat;
        private SimulatorReportQuestionModel _bothSeat;

        private ValidatableObject<SimulatorReportFreeQuestionModel> _traineeSignature;
        private ValidatableObject<SimulatorReportFreeQuestionModel> _trainerSignature;
        private ValidatableObject<SimulatorReportFreeQuestionModel> _comments;
        private ValidatableObject<SimulatorReportFreeQuestionModel> _deficiencyTextQuestion;
        private ValidatableObject<SimulatorReportFreeQuestionModel> _remarksAndRecomendations;
        private ValidatableObject<bool> _termsAndConditionsPolicyQuestion;
        private ValidatableObject<bool> _traineePresent;
        private ValidatableObject<bool> _documentsAreTrue;

        /// <summary>
        /// Held here after LoadQuestions removes them from the remarks section, so ToEntity can
        /// still add answers for them while the view shows them as plain bool toggles.
        /// </summary>
        private ValidatableObject<SimulatorReportQuestionModel> _deficiencyQuestion = default!;
        private ValidatableObject<SimulatorReportQuestionModel> _documentsAreTrueQuestion = default!;

        private ValidatableObject<SimulatorReportQuestionModel> _traineePresentQuestion = default!;

        private FilePickerValidatableObject _licenseImages = default!;

        private SimulatorReportPossibleAnswerModel? _deficiencyAnswer;

        private readonly EmployeeUser _trainer;

        private string? _course;

        /// <summary>
        /// QuestionsLoaded follows whether the Sections list is non-empty, while _sectionsLoaded is
        /// only set at the end of LoadQuestions and gates HandleTraineeSelected.
        /// </summary>
        private bool _questionsLoaded;

        private bool _bothSeatsQuestonVisible;
        private bool _sectionsLoaded;

        public bool BothSeatsQuestionVisible
        {
            get => _bothSeatsQuestonVisible;
            set => SetProperty(ref _bothSeatsQuestonVisible, value);
        }

        public bool QuestionsLoaded
        {
            get => _questionsLoaded;
            set => SetProperty(ref _questionsLoaded, value);
        }

        public bool IsSbtlSessionType
        {
            get => _isSbtlSessionType;
            set => SetProperty(ref _isSbtlSessionType, value);
        }

        public bool IsSbtxSessionType
        {
            get => _isSbtxSessionType;
            set => SetProperty(ref _isSbtxSessionType, value);
        }

        public bool IsEvalSessionType
        {
            get => _isEvalSessionType;
            set => SetProperty(ref _isEvalSessionType, value);
        }

        public bool IsSbtaSessionType
        {
            get => _isSbtaSessionType;
            set => SetProperty(ref _isSbtaSessionType, value);
        }

        public bool IsCompetencesVisible
        {
            get => _isCompetencesVisible;
            set => SetProperty(ref _isCompetencesVisible, value);
        }

        public bool IsTraineeSelected
        {
            get => _isTraineeSelected;
            set => SetProperty(ref _isTraineeSelected, value);
        }

        public bool IsDeficiencyQuestionYes
        {
            get => _isDeficiencyQuestionYes;
            set => SetProperty(ref _isDeficiencyQuestionYes, value);
        }

        public SimulatorReportSecctionModel GeneralSection
        {
            get => _generalSection;
            set => SetProperty(ref _generalSection, value);
        }

        public SimulatorReportSecctionModel CompetencesSection
        {
            get => _competencesSection;
            set => SetProperty(ref _competencesSection, value);
        }

        public SimulatorReportSecctionModel TrainingDescriptionSection
        {
            get => _trainingDescriptionSection;
            set => SetProperty(ref _trainingDescriptionSection, value);
        }

        public SimulatorReportSecctionModel NoticesSection
        {
            get => _noticesSection;
            set => SetProperty(ref _noticesSection, value);
        }

        public SimulatorReportSecctionModel RemarksAndRecomendationsSection
        {
            get => _remarksAndRecomendationsSection;
            set => SetProperty(ref _remarksAndRecomendationsSection, value);
        }

        public IEnumerable<SimulatorReportSecctionModel> Sections
        {
            get => _sections;
            set
            {
                SetProperty(ref _sections, value);

                // A null list leaves QuestionsLoaded as it was; an empty list sets it to false.
                if (_sections != null)
                {
                    QuestionsLoaded = _sections.Any();
                }
            }
        }

        public FilePickerValidatableObject LicenseImages
        {
            get => _licenseImages;
            set => SetProperty(ref _licenseImages, value);
        }

        public ValidatableObject<DateTime?> SimulatorDate
        {
            get => _simulatorDate;
            set => SetProperty(ref _simulatorDate, value);
        }

        public SimulatorReportQuestionModel Cm2Seat
        {
            get => _cm2Seat;
            set => SetProperty(ref _cm2Seat, value);
        }

        public SimulatorReportQuestionModel? BothSeat
        {
            get => _bothSeat;
            set
            {
                SetProperty(ref _bothSeat, value);
                // The view shows the both-seats question whenever it exists; HandleTraineeSelected
                // hides it again while no trainee is selected.
                BothSeatsQuestionVisible = _bothSeat != null;
            }
        }

        public IEnumerable<Trainee> Trainees
        {
            get => _trainees;
            set => SetProperty(ref _trainees, value);
        }

        public ValidatableObject<Trainee> SelectedTrainee
        {
            get => _selectedTrainee;
            set => SetProperty(ref _selectedTrainee, value);
        }

        public string? Course
        {
            get => _course;
            set => SetProperty(ref _course, value);
        }

        public ValidatableObject<SimulatorReportFreeQuestionModel> TraineeSignature
        {
            get => _traineeSignature;
            set => SetProperty(ref _traineeSignature, value);
        }

        public ValidatableObject<SimulatorReportFreeQuestionModel> TrainerSignature
        {
            get => _trainerSignature;
            set => SetProperty(ref _trainerSignature, value);
        }

        public ValidatableObject<SimulatorReportFreeQuestionModel> Comments
        {
            get => _comments;
            set => SetProperty(ref _comments, value);
        }

        public ValidatableObject<SimulatorReportQuestionModel> DeficiencyQuestion
        {
            get => _deficiencyQuestion;
            set => SetProperty(ref _deficiencyQuestion, value);
        }

        public ValidatableObject<bool> TermsAndConditionsPolicyQuestion
        {
            get => _termsAndConditionsPolicyQuestion;
            set => SetProperty(ref _termsAndConditionsPolicyQuestion, value);
        }

        public ValidatableObject<bool> TraineePresent
        {
            get => _traineePresent;
            set => SetProperty(ref _traineePresent, value);
        }

        public ValidatableObject<bool> DocumentsAreTrue
        {
            get => _documentsAreTrue;
            set => SetProperty(ref _documentsAreTrue, value);
        }

        public SimulatorReportPossibleAnswerModel? DeficiencyAnswer
        {
            get => _deficiencyAnswer;
            set
            {
                SetProperty(ref _deficiencyAnswer, value);
                // Only the answer whose code is exactly "YES" counts; a null answer or any other
                // code makes this false.
                IsDeficiencyQuestionYes = _deficiencyAnswer is not null && _deficiencyAnswer.Code == "YES";

                if (IsDeficiencyQuestionYes)
                {
                    // A "YES" answer makes the deficiency text required by adding a free-answer
                    // rule; any other answer clears every validation on that text question, so it
                    // becomes optional again.
                    var rule = new SimulatorFreeAnswersRule
                    {
                        ValidationMessage = AppResources.Report_Error_EmptyText_OnlyEnglish
                    };

                    DeficiencyTextQuestion?.Validations?.Add(rule);
                }
                else
                {
                    DeficiencyTextQuestion?.Validations?.Clear();
                }
            }
        }

        public ValidatableObject<SimulatorReportFreeQuestionModel> DeficiencyTextQuestion
        {
            get => _deficiencyTextQuestion;
            set => SetProperty(ref _deficiencyTextQuestion, value);
        }

        public ValidatableObject<SimulatorReportFreeQuestionModel> RemarksAndRecomendationsQuestion
        {
            get => _remarksAndRecomendations;
            set => SetProperty(ref _remarksAndRecomendations, value);
        }

        public bool HasChanges()
        {
            // A null section counts as unchanged; the training description section is not
            // consulted here.
            if ((GeneralSection?.HasChanges ?? false)
                || (CompetencesSection?.HasChanges ?? false)
                || (NoticesSection?.HasChanges ?? false)
                || (RemarksAndRecomendationsSection?.HasChanges ?? false))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The trainer is stored for ToEntity, which reads the trainer's crew id.
        /// </summary>
        public SimulatorReportModel(EmployeeUser trainer)
        {
            _trainer = trainer;

            // Placeholder so the general section has a title before LoadQuestions replaces it with
            // the listed section.
            GeneralSection = new SimulatorReportSecctionModel
            {
                Title = "General information"
            };

            FillValidations();
        }

        /// <summary>
        /// Copying to a list lets the repeated lookups below enumerate the same items. Section
        /// codes must match exactly; a missing section leaves its property null, except the
        /// training description, which falls back to an empty section.
        /// </summary>
        public void LoadQuestions(IEnumerable<SimulatorReportSecctionModel> sections)
        {
            Sections = sections.ToList();

            GeneralSection = Sections.FirstOrDefault(s => s.Code == "GENERAL INFORMATION");
            CompetencesSection = Sections.FirstOrDefault(s => s.Code == "COMPETENCES RESULT");
            NoticesSection = Sections.FirstOrDefault(s => s.Code == "NOTICES");
            TrainingDescriptionSection = Sections.FirstOrDefault(s => s.Code == "TRAINING DESCRIPTION") ?? new SimulatorReportSecctionModel();
            RemarksAndRecomendationsSection = Sections.FirstOrDefault(s => s.Code == "REMARKS AND RECOMMENDATIONS");

            // The both-seats question is optional, while the questions looked up below are
            // dereferenced directly, so the general and remarks sections must contain them.
            BothSeat = GeneralSection?.Questions?.FirstOrDefault(s => s.Value.Code == "BothSeatsCompleted")?.Value;
            // The appended '*' marks a question as required in its displayed title.
            if (BothSeat != null) BothSeat.Title += '*';

            Cm2Seat = GeneralSection?.Questions?.FirstOrDefault(s => s.Value.Code == "CM2Seat")?.Value;
            Cm2Seat.Title += '*';

            TraineeSignature = RemarksAndRecomendationsSection?.FreeQuestions?.FirstOrDefault(s => s.Value.Code == "SupervisedSignature");
            TraineeSignature.Value.Title += '*';

            TrainerSignature = RemarksAndRecomendationsSection?.FreeQuestions?.FirstOrDefault(s => s.Value.Code == "SupervisorSignature");
            TrainerSignature.Value.Title += '*';

            Comments = RemarksAndRecomendationsSection?.FreeQuestions?.FirstOrDefault(s => s.Value.Code == "Comments");
            // Comments start with no rules; AddCommentsValidationIfNeeded adds one when the
            // session type or competence answers call for it.
            Comments.Validations.Clear();

            DeficiencyQuestion = RemarksAndRecomendationsSection?.Questions?.FirstOrDefault(s => s.Value.Code == "Deficiency");

            DeficiencyTextQuestion = RemarksAndRecomendationsSection?.FreeQuestions?.FirstOrDefault(s => s.Value.Code == "DeficiencyText");
            DeficiencyTextQuestion.Value.Title += '*';

            _documentsAreTrueQuestion = RemarksAndRecomendationsSection?.Questions?.FirstOrDefault(s => s.Value.Code == "DOCUMENT_VERACITY_CONFORMITY");
            _traineePresentQuestion = RemarksAndRecomendationsSection?.Questions?.FirstOrDefault(s => s.Value.Code == "PILOT_PRESENCE_CONFORMITY");

            // Removing the two conformity questions keeps them out of the remarks section's own
            // Questions list, and so out of its validation and completion checks; the bool toggles
            // stand in for them in the form.
            RemarksAndRecomendationsSection.Questions.Remove(_traineePresentQuestion);
            RemarksAndRecomendationsSection.Questions.Remove(_documentsAreTrueQuestion);

            // From here on HandleTraineeSelected goes past its reset step.
            _sectionsLoaded = true;
        }

        /// <summary>
        /// Creates the validatable fields that exist before any questions load and attaches their
        /// rules; e.g. MinFiles = 2 is formatted into the minimum-photos message.
        /// </summary>
        private void FillValidations()
        {
            LicenseImages = new FilePickerValidatableObject
            {
                Value = new ObservableCollection<AttachmentFile>()
            };

            // Removing before adding leaves exactly one handler on the collection.
            LicenseImages.Value.CollectionChanged -= OnLicensesChange;
            LicenseImages.Value.CollectionChanged += OnLicensesChange;

            SimulatorDate = new ValidatableObject<DateTime?>();
            SelectedTrainee = new ValidatableObject<Trainee>();
            TermsAndConditionsPolicyQuestion = new ValidatableObject<bool>() { Value = false };
            DocumentsAreTrue = new ValidatableObject<bool>() { Value = false };
            TraineePresent = new ValidatableObject<bool>() { Value = false };

            LicenseImages.Validations.Add(new MinItemsFilePickerRule<ObservableCollection<AttachmentFile>> { MinItemsCount = MinFiles, ValidationMessage = string.Format(AppResources.Report_MinFotos_OnlyEnglish, MinFiles) });
            // This rule is not a validation; CheckCanAddLicenseFiles consults it before another
            // photo may be added, with MaxFiles = 3 as the limit.
            LicenseImages.CanAddItemRule = new CanAddItemFilePickerOnMaxItemsRule<ObservableCollection<AttachmentFile>> { ValidationMessage = string.Format(AppResources.Report_MaxFotos_OnlyEnglish, MaxFiles), MaxItemsCount = MaxFiles };

            SimulatorDate.Validations.Add(new ObjectIsNotNullRule<DateTime?> { ValidationMessage = AppResources.Report_Error_EmptyText_OnlyEnglish });

            SelectedTrainee.Validations.Add(new IsNotNullOrEmptyRule<Trainee> { ValidationMessage = AppResources.Report_Error_EmptySelect_OnlyEnglish });
            // The three bool toggles start false and only pass validation once they are true.
            TermsAndConditionsPolicyQuestion.Validations.Add(new IsTrueRule { ValidationMessage = AppResources.Report_Error_EmptyText_OnlyEnglish });
            TraineePresent.Validations.Add(new IsTrueRule { ValidationMessage = AppResources.Report_Error_EmptyText_OnlyEnglish });
            DocumentsAreTrue.Validations.Add(new IsTrueRule { ValidationMessage = AppResources.Report_Error_EmptyText_OnlyEnglish });
        }

        /// <summary>
        /// Each read of these properties builds a new MvxCommand around the matching method.
        /// </summary>
        public MvvmCross.Commands.MvxCommand CheckGeneralSectionChangeCommand => new MvvmCross.Commands.MvxCommand(CheckGeneralSectionChange);

        public MvvmCross.Commands.MvxCommand CheckCompetencesSectionChangeCommand => new MvvmCross.Commands.MvxCommand(CheckCompetencesSectionChange);

        public MvvmCross.Commands.MvxCommand CheckNoticesSectionChangeCommand => new MvvmCross.Commands.MvxCommand(CheckNoticesSectionChange);

        public MvvmCross.Commands.MvxCommand CheckRemarksSectionChangeCommand => new MvvmCross.Commands.MvxCommand(CheckRemarksSectionChange);

        public MvvmCross.Commands.MvxCommand SelectedTermsChangeCommand => new MvvmCross.Commands.MvxCommand(SelectedTermsChange);

        public MvvmCross.Commands.MvxCommand SelectedPresentTraineeCommand => new MvvmCross.Commands.MvxCommand(SelectedTraineePresent);

        public MvvmCross.Commands.MvxCommand SelectedDocumentationTrueCommand => new MvvmCross.Commands.MvxCommand(SelectedDocumentsAreTrue);


        /// <summary>
        /// Clears the toggle's stale error as soon as it is changed, then recomputes whether the
        /// remarks section has changes.
        /// </summary>
        private void SelectedTermsChange()
        {
            TermsAndConditionsPolicyQuestion.Errors.Clear();
            CheckRemarksSectionChange();
        }

        private void SelectedTraineePresent()
        {
            TraineePresent.Errors.Clear();
            CheckRemarksSectionChange();
        }

        private void SelectedDocumentsAreTrue()
        {
            DocumentsAreTrue.Errors.Clear();
            CheckRemarksSectionChange();
        }

        /// <summary>
        /// Any add, remove or reset of the photo collection re-evaluates the general section's
        /// change state.
        /// </summary>
        private void OnLicensesChange(object? sender, NotifyCollectionChangedEventArgs e)
        {
            CheckGeneralSectionChange();
        }

        /// <summary>
        /// Sets up the form for a newly picked trainee. The reset runs even before questions are
        /// loaded, which is why ResetQuestions checks each section for null.
        /// </summary>
        public void HandleTraineeSelected(Trainee? trainee)
        {
            ResetQuestions();

            if (!_sectionsLoaded)
            {
                return;
            }

            SelectedTrainee.Value = trainee;
            IsTraineeSelected = trainee != null;
            // E.g. session type "SBTL" gives Sbtl and Sbtx true with Eval and Sbta false, so
            // competences are shown; "SBTA" gives only Sbta true and hides competences; a null
            // trainee leaves every flag false.
            IsEvalSessionType = trainee?.Session?.SessionType == "EVAL";
            IsSbtlSessionType = trainee?.Session?.SessionType == "SBTL";
            IsSbtaSessionType = trainee?.Session?.SessionType == "SBTA";
            IsSbtxSessionType = trainee?.Session?.SessionType == "SBTL" || trainee?.Session?.SessionType == "SBTO" || trainee?.Session?.SessionType == "SBTR";
            IsCompetencesVisible = trainee != null && !IsSbtaSessionType;

            // With no trainee the form stays empty: SelectedTrainee.Value is null, the both-seats
            // question is hidden and no defaults are applied.
            if (!IsTraineeSelected)
            {
                BothSeatsQuestionVisible = false;

                return;
            }

            BothSeatsQuestionVisible = BothSeat != null;

            Course = trainee?.Session?.Course?.Code?.Trim();
            // The trainee is non-null here because IsTraineeSelected was checked. Holding an "LSC"
            // or "LSJ" qualification preselects "YES" for both seat questions; otherwise "NO" is
            // preselected.
            var hasTloLsc = trainee!.ActiveTrainingQualifications.Any(t => t.Code == "LSC" || t.Code == "LSJ");
            var codeToSelect = hasTloLsc ? "YES" : "NO";

            if (BothSeat != null)
            {
                // Clearing first leaves at most one answer selected; if no answer carries the
                // chosen code, none stays selected.
                BothSeat.PossibleAnswers.ForEach(a => { a.IsSelected = false; });
                var ans = BothSeat.PossibleAnswers.FirstOrDefault(a => a.Code == codeToSelect);

                if (ans != null)
                {
                    ans.IsSelected = true;
                }
            }

            Cm2Seat.PossibleAnswers.ForEach(a => { a.IsSelected = false; });
            var ánswer = Cm2Seat.PossibleAnswers.FirstOrDefault(a => a.Code == codeToSelect);

            if (ánswer != null)
            {
                ánswer.IsSelected = true;
            }

            // Notices whose code contains "EVAL" are shown only in EVAL sessions and all other
            // notices only outside them, e.g. an "EVAL" notice is hidden for an SBTA trainee.
            NoticesSection.Questions.ForEach(q => q.Value.IsVisible = (q.Value.Code.Contains("EVAL") && IsEvalSessionType) || (!q.Value.Code.Contains("EVAL") && !IsEvalSessionType));
            // Free questions are matched by code fragment: "EVAL" codes for EVAL sessions, "SBTA"
            // codes for SBTA, and other "SBT" codes for SBTL, SBTO or SBTR sessions, e.g. an
            // "SBTR..." code shows for an SBTR trainee; a code with none of these fragments is
            // hidden.
            TrainingDescriptionSection.FreeQuestions.ForEach(q => q.Value.IsVisible = (q.Value.Code.Contains("EVAL") && IsEvalSessionType) || (q.Value.Code.Contains("SBTA") && IsSbtaSessionType) || (q.Value.Code.Contains("SBT") && !q.Value.Code.Contains("SBTA") && IsSbtxSessionType));

            // Recomputes change flags after the reset and the preselected answers have altered the
            // sections.
            CheckGeneralSectionChange();
            CheckCompetencesSectionChange();
            CheckRemarksSectionChange();
        }

        private void ResetQuestions()
        {
            // A fresh photo collection needs the change handler attached to it, because the
            // handler set in FillValidations belongs to the replaced collection.
            LicenseImages.Value = new ObservableCollection<AttachmentFile>();
            LicenseImages.Value.CollectionChanged -= OnLicensesChange;
            LicenseImages.Value.CollectionChanged += OnLicensesChange;

            CompetencesSection?.ClearQuestions();
            NoticesSection?.ClearQuestions();

            if (TrainingDescriptionSection != null) TrainingDescriptionSection.IsCompleted = false;
            if (TermsAndConditionsPolicyQuestion != null) TermsAndConditionsPolicyQuestion.Value = false;
            if (DocumentsAreTrue != null) DocumentsAreTrue.Value = false;
            if (TraineePresent != null) TraineePresent.Value = false;

            RemarksAndRecomendationsSection?.ClearQuestions();
            // Going through the setter also clears the deficiency text validations, because a null
            // answer is not "YES".
            DeficiencyAnswer = null;
        }

        public void CheckGeneralSectionComplete()
        {
            // Needs a date and a trainee, and for SBTL sessions more than one photo, which matches
            // MinFiles = 2.
            GeneralSection.IsCompleted = SimulatorDate.Value.HasValue && SelectedTrainee.Value != null && (!IsSbtlSessionType || LicenseImages.Value.Count > 1);

            if (GeneralSection.IsCompleted)
            {
                return;
            }

            // E.g. an SBTL session with exactly one photo is marked invalid; with zero photos or a
            // missing date only IsCompleted is set false and IsValid is left as it was.
            if (IsSbtlSessionType && LicenseImages.Value.Count == 1)
            {
                GeneralSection.IsValid = false;
            }
            else
            {
                GeneralSection.IsCompleted = false;
            }
        }

        public void CheckCompetencesSectionComplete()
        {
            CompetencesSection.IsCompleted = CompetencesSection.HasAllQuestionsCompleted();
        }

        public void CheckNoticesSectionComplete()
        {
            NoticesSection.IsCompleted = NoticesSection.HasAllQuestionsCompleted();
        }

        public void CheckTrainingDescriptionSectionComplete()
        {
            // Calling this marks the section as changed and complete whatever its answers are.
            TrainingDescriptionSection.HasChanges = true;
            TrainingDescriptionSection.IsCompleted = true;
        }

        public void CheckRemarksSectionComplete()
        {
            // Complete only when the terms toggle is ticked and every question still in the
            // section is complete; the two conformity questions removed in LoadQuestions are no
            // longer in that list.
            RemarksAndRecomendationsSection.IsCompleted = TermsAndConditionsPolicyQuestion.Value && RemarksAndRecomendationsSection.HasAllQuestionsCompleted();
        }

        public bool Validate()
        {
            // For SBTA sessions competences are treated as valid without calling their validation,
            // since that section is hidden for them.
            var competencesSection = IsSbtaSessionType || ValidateCompetencesSection();
            // The non-short-circuit & runs every section's validation, so errors show in all
            // sections even after the first one fails.
            return (ValidateGeneralSection() & competencesSection & ValidateNoticesSection() & ValidateRemarksAndRecomendationsSection());
        }

        public bool ValidateGeneralSection()
        {
            // Photos are validated only for SBTL sessions; the & below again evaluates every field
            // so each one shows its own error.
            var licenseImagesIsValid = IsSbtlSessionType ? LicenseImages.Validate() : true;
            var isGeneralSectionValid = SimulatorDate.Validate() & licenseImagesIsValid & SelectedTrainee.Validate();
            GeneralSection.IsValid = isGeneralSectionValid;

            return GeneralSection.IsValid;
        }

        public bool ValidateCompetencesSection()
        {
            return CompetencesSection.Validate();
        }

        public bool ValidateNoticesSection()
        {
            return NoticesSection.Validate();
        }

        public bool ValidateRemarksAndRecomendationsSection()
        {
            // The comments rule exists only when AddCommentsValidationIfNeeded added it; the three
            // toggles each have an is-true rule from FillValidations.
            return Comments.Validate()
            & TermsAndConditionsPolicyQuestion.Validate()
            & DocumentsAreTrue.Validate()
            & TraineePresent.Validate()
            & RemarksAndRecomendationsSection.Validate();
        }

        /// <summary>
        /// Reads the trainee, session, course, date and signatures directly, so it expects a form
        /// that has passed Validate. Answers come from the visible sections, and free answers hold
        /// the comment and deficiency text.
        /// </summary>
        public SimulatorReport ToEntity()
        {
            var entity = new SimulatorReport()
            {
                CreatedOn = DateTime.UtcNow,
                TrainerCrewId = _trainer.CrewData.CrewId,
                TraineeCrewId = SelectedTrainee.Value.Id,
                SessionDate = SimulatorDate.Value!.Value,
                CourseCode = SelectedTrainee.Value.Session.Course.Code,
                SessionType = SelectedTrainee.Value.Session.SessionType,
                FileList = Enumerable.Empty<SimulatorReportImage>().ToList(),
                Answers = GetAnswersEntity(),
                FreeAnswers = GetFreeAnswersEntity().ToList()
            };

            // Each conformity question is sent with its first possible answer's id, or 0 when it
            // has none; the toggle values themselves are not read here.
            entity.Answers.Add(
                new SimulatorReportAnswer
                {
                    QuestionId = _documentsAreTrueQuestion.Value!.QuestionId,
                    PossibleAnswerId = _documentsAreTrueQuestion.Value.PossibleAnswers.FirstOrDefault()?.Id ?? 0
                });

            entity.Answers.Add(
                new SimulatorReportAnswer
                {
                    QuestionId = _traineePresentQuestion.Value!.QuestionId,
                    PossibleAnswerId = _traineePresentQuestion.Value.PossibleAnswers.FirstOrDefault()?.Id ?? 0
                });

            // Photos go first, tagged Verification; the signature free answers hold JSON for a
            // FileImage, whose File content becomes each signature entry.
            entity.FileList.AddRange(LicenseImages.Value.Select(f => new SimulatorReportImage() { Content = f.GetBase64Image(), Type = SimulatorFileType.Verification }).ToList());
            entity.FileList.Add(new SimulatorReportImage { Content = Newtonsoft.Json.JsonConvert.DeserializeObject<Gardaria.Employee.Entities.DataModel.FileImage>(TraineeSignature.Value.Value).File, Type = SimulatorFileType.SupervisedSignature });
            entity.FileList.Add(new SimulatorReportImage { Content = Newtonsoft.Json.JsonConvert.DeserializeObject<Gardaria.Employee.Entities.DataModel.FileImage>(TrainerSignature.Value.Value).File, Type = SimulatorFileType.SupervisorSignature });

            return entity;
        }

        public void CheckGeneralSectionChange()
        {
            // GeneralSection is null when LoadQuestions found no general-information section.
            if (GeneralSection == null)
            {
                return;
            }

            GeneralSection.HasChanges = SimulatorDate.Value.HasValue || SelectedTrainee.Value != null || !IsSbtlSessionType || LicenseImages.Value.Any() || GeneralSection.HasAllQuestionsCompleted();
            // Any edit clears a previous invalid marker; Validate or CheckGeneralSectionComplete
            // sets it again.
            GeneralSection.IsValid = true;
        }

        public void CheckCompetencesSectionChange()
        {
            if (CompetencesSection == null)
            {
                return;
            }

            // Change state comes from the section's own question comparison, and IsValid is reset
            // so edits clear a previous error marker.
            CompetencesSection.HasChanges = CompetencesSection.HasQuestionChanged();
            CompetencesSection.IsValid = true;
        }

        public void CheckNoticesSectionChange()
        {
            if (NoticesSection == null)
            {
                return;
            }

            NoticesSection.HasChanges = NoticesSection.HasQuestionChanged();
            NoticesSection.IsValid = true;
        }

        public void CheckRemarksSectionChange()
        {
            if (RemarksAndRecomendationsSection == null)
            {
                return;
            }

            // A ticked terms toggle alone counts as a change to the remarks section.
            RemarksAndRecomendationsSection.IsValid = true;
            RemarksAndRecomendationsSection.HasChanges = TermsAndConditionsPolicyQuestion.Value || RemarksAndRecomendationsSection.HasQuestionChanged();
        }

        public void AddCommentsValidationIfNeeded()
        {
            // E.g. an SBTL session where one competence is answered "Poor", "StandardMinus" or
            // "NotApply" makes comments required; with none of these outside SBTA every comment
            // rule is cleared.
            var hasBadExams = CompetencesSection.Questions.Any(q => q.Value.SelectedAnswer?.Code == "Poor" || q.Value.SelectedAnswer?.Code == "StandardMinus" || q.Value.SelectedAnswer?.Code == "NotApply");

            if (IsSbtaSessionType || hasBadExams)
            {
                var rule = new SimulatorFreeAnswersRule
                {
                    ValidationMessage = AppResources.Report_Error_EmptyText_OnlyEnglish
                };

                // Each qualifying call adds another rule instance to Comments.
                Comments.Validations.Add(rule);

                return;
            }

            Comments.Validations.Clear();
        }

        /// <summary>
        /// Always exactly two free answers, comments then deficiency text, with a null text sent as
        /// an empty string; the signatures travel in FileList instead.
        /// </summary>
        private IEnumerable<SimulatorReportFreeAnswer> GetFreeAnswersEntity()
        {
            return new List<SimulatorReportFreeAnswer>
            {
                new SimulatorReportFreeAnswer { QuestionId = Comments.Value.QuestionId, Value = Comments.Value.Value ?? string.Empty},
                new SimulatorReportFreeAnswer { QuestionId = DeficiencyTextQuestion.Value.QuestionId, Value = DeficiencyTextQuestion.Value.Value ?? string.Empty}
            };
        }

        private List<SimulatorReportAnswer> GetAnswersEntity()
        {
            var answers = new List<SimulatorReportAnswer>();

            // SBTA reports leave out the competences section, matching Validate skipping it.
            var sections = IsSbtaSessionType ? Sections.Where(s => s.Code != "COMPETENCES RESULT") : Sections;
            var questions = sections.SelectMany(s => s.Questions).Where(q => q.Value.IsVisible);
            // Only visible, non-free questions with a selected answer produce a single-choice
            // answer.
            var validatableObjects = questions.Select(v => v.Value).Where(q => !q.IsFreeQuestion && q.SelectedAnswer != null).ToList();

            if (IsEvalSessionType)
            {
                // EVAL sessions never send the CM2 seat answer, even though it was preselected.
                validatableObjects.Remove(Cm2Seat);
            }

            answers.AddRange(validatableObjects.Select(q => new SimulatorReportAnswer() { QuestionId = q.QuestionId, PossibleAnswerId = q.SelectedAnswer.Id }).ToList());

            // Sub-questions are taken from the visible top-level questions and are kept by
            // selection alone, without a visibility check of their own.
            var subQuestions = questions.SelectMany(sq => sq.Value.Questions);
            var subValidatableObjects = subQuestions.Where(q => !q.IsFreeQuestion && q.SelectedAnswer != null).ToList();
            answers.AddRange(subValidatableObjects.Select(q => new SimulatorReportAnswer() { QuestionId = q.QuestionId, PossibleAnswerId = q.SelectedAnswer.Id }).ToList());

            var multipleChoiceQuestions = sections.SelectMany(vs => vs.Questions).Select(s => s.Value).OfType<SimulatorReportQuestionMultipleChoiceModel>();
            var visibleMultipleChoiceQuestions = multipleChoiceQuestions.Where(q => q.SelectedAnswers.Any() && q.IsVisible);
            // Each selected answer of a visible multiple-choice question becomes its own record,
            // carrying that answer's QuestionId.
            var multipleAnswers = visibleMultipleChoiceQuestions.SelectMany(mq => mq.GetSelectedAnswers);

            answers.AddRange(multipleAnswers.Select(ma => new SimulatorReportAnswer() { QuestionId = ma.QuestionId, PossibleAnswerId = ma.Id }));

            return answers;
        }

        /// <summary>
        /// Delegates to the photo picker, which applies the MaxFiles rule set up in
        /// FillValidations.
        /// </summary>
        public void CheckCanAddLicenseFiles()
        {
            LicenseImages.CheckCanAddFiles();
        }
    }
}
