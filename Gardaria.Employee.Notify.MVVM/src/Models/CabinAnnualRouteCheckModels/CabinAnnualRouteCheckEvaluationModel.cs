/*
 * Bindable view model for the evaluation part of a cabin crew annual route check report, with
 * three parts: a general part (flight and crew), grouped competence questions, and remarks
 * (comments, final result and two signatures). ConfigureCompetences and ConfigureRemarks build the
 * question models from the report sections. Validate, IsValid and CheckCompetencesStatus read
 * those models without null checks, so both configure calls must run first. Each Check*Status
 * method sets its section State: Error if any part is invalid, otherwise Completed if every part
 * is complete, otherwise Pending. Once all competences are completed, the final result is enabled
 * and graded from the autoevaluation configurations.
 */
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel.Users;
using Gardaria.Employee.MVVM.Models.Enums;
using Gardaria.Employee.MVVM.Validation.Rules;
using Gardaria.Employee.Notify.MVVM.Extensions;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.Validation;
using WelsaLin.CrossCutting;
using WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject;

namespace Gardaria.Employee.Notify.MVVM.Models.CabinAnnualRouteCheckModels
{
    /// <summary>
    /// Model de l'apartat de l'avaluació d'un informe de control anual de la tripulació de cabina.
    /// </summary>
    public class CabinAnnualRouteCheckEvaluationModel : MvxViewModel
    {
        #region constants

        private const string EvaluationCompetencesCode = "COMPETENCE_EVALUATION";

        #endregion

        #region bindables

        private State _competencesStatus;
        public State CompetencesStatus
        {
            get => _competencesStatus;
            set => SetProperty(ref _competencesStatus, value);
        }

        /// <summary>
        /// Groups of competence questions keyed by a string; the status, validation and grading
        /// code flattens them with SelectMany and ignores the grouping.
        /// </summary>
        private MvxObservableCollection<ObservableGroupCollection<string, QuestionModel>> _competencesQuestions;
        public MvxObservableCollection<ObservableGroupCollection<string, QuestionModel>> CompetencesQuestions
        {
            get => _competencesQuestions;
            set => SetProperty(ref _competencesQuestions, value);
        }

        private IMvxCommand<QuestionModel> _navigateToQuestionCommand;
        public IMvxCommand<QuestionModel> NavigateToQuestionCommand
        {
            get => _navigateToQuestionCommand;
            set => SetProperty(ref _navigateToQuestionCommand, value);
        }

        public void ConfigureCompetences(IEnumerable<Section> sections)
        {
            // The sections must include one with the competence code; if none does, FirstOrDefault
            // yields null and reading SubSections throws.
            CompetencesQuestions = sections.FirstOrDefault(s => s.Code == EvaluationCompetencesCode).SubSections.ToGroupQuestionModel();
        }

        public void CheckCompetencesStatus()
        {
            // A deferred query that is enumerated again by each check below, so both checks see
            // the current question states.
            var questions = CompetencesQuestions.SelectMany(q => q);
            
            // Error takes precedence: one invalid question marks the section as Error even when
            // every question is completed.
            if (questions.Any(q => !q.IsValid))
            {
                CompetencesStatus = State.Error;
                return;
            }

            // All is true on an empty sequence, so a competence section with no questions counts
            // as Completed and still triggers the grade calculation.
            if (questions.All(q => q.IsCompleted))
            {
                CompetencesStatus = State.Completed;
                IsFinalResultEnabled = true;

                // CalculateFinalResult dereferences FinalResult, so ConfigureRemarks must have run
                // before the competences can become completed.
                CalculateFinalResult();

                return;
            }

            CompetencesStatus = State.Pending;
        }

        #endregion

        #region properties

        public CabinAnnualRouteCheckFlightModel Flight { get; private set; }

        public CabinAnnualRouteCheckCrewModel Crew { get; private set; }

        private EmployeeUser _supervisor;
        public EmployeeUser Supervisor
        {
            get => _supervisor;
            set => SetProperty(ref _supervisor, value);
        }

        /// <summary>
        /// Correlació entre els resultats del informe, indicats
        /// per l'swagger en el còdi del answer_code, de menor a major
        /// en prioritat de resultat.
        /// </summary>
        private List<string> PriorityCheckOrder = new List<string>
        {
            "GOOD",
            "STANDARD_PLUS",
            "STANDARD",
            "STANDARD_MINUS",
            "POOR"
        };

        /// <summary>
        /// Binding context whose data context is this model, so views can bind to its properties.
        /// </summary>
        public MvxBindingContext BindingContext { get; private set; }

        #endregion

        #region constructor

        public CabinAnnualRouteCheckEvaluationModel(
            CabinAnnualRouteCheckFlightModel flight,
            CabinAnnualRouteCheckCrewModel crew)
        {
            Flight = flight;
            Crew = crew;

            BindingContext = new MvxBindingContext(this);

            // CheckGeneralStatus has no awaits, so it completes synchronously here without being
            // awaited; flight and crew must be non-null at this point.
            CheckGeneralStatus();
        }

        #endregion

        #region methods

        /// <summary>
        /// Runs every Validate method for its side effects on the validation state, rather than
        /// only reading the IsValid flags.
        /// </summary>
        public bool Validate()
        {
            var isFlightValid = Flight.Validate();
            var isCrewValid = Crew.Validate();

            var competencesValid = true;
            // The &= keeps calling Validate on each question after an earlier one has failed, so
            // every competence gets its validation state updated.
            CompetencesQuestions.SelectMany(q => q).ForEach(q => competencesValid &= q.Validate());

            // The & operator binds tighter than &&, so this reads as (flight & crew) &&
            // (competences & comments & result & signatures). When the flight or crew fails, the
            // Validate calls on the comments, final result and signatures are not run.
            return
                isFlightValid &
                isCrewValid &&
                competencesValid &
                CommentsQuestion.Validate() &
                FinalResult.Validate() &
                SupervisedSignature.Validate() &
                SupervisorSignature.Validate();
        }

        /// <summary>
        /// Reads the current validity without running validation again; the non-short-circuit &amp;
        /// still evaluates every part.
        /// </summary>
        public bool IsValid =>
            Flight.IsValid &
            Crew.IsValid &
            CompetencesQuestions.SelectMany(q => q).All(q => q.IsValid) &
            CommentsQuestion.IsValid &
            FinalResult.IsValid &
            SupervisedSignature.IsValid &
            SupervisorSignature.IsValid;

        /// <summary>
        /// Revisa el estat de les seccions de l'informe per actualitzar els indicadors.
        /// </summary>
        public void CheckAllSectionsStatus()
        {
            // General status goes first. The competence check may then calculate the final result,
            // and the remarks check that follows sees that result.
            CheckGeneralStatus();
            CheckCompetencesStatus();
            CheckRemarksStatus();
        }

        #endregion

        #region general

        private State _generalStatus;
        public State GeneralStatus
        {
            get => _generalStatus;
            set => SetProperty(ref _generalStatus, value);
        }

        /// <summary>
        /// A new command is created each time this property is read.
        /// </summary>
        public IMvxAsyncCommand OnGeneralInformationChanged => new MvxAsyncCommand(CheckGeneralStatus);

        private async Task CheckGeneralStatus()
        {
            // An invalid flight or crew gives Error even if the other part is complete; Completed
            // needs both parts complete.
            if (!Flight.IsValid || !Crew.IsValid)
            {
                GeneralStatus = State.Error;
                return;
            }

            if (Flight.IsCompleted && Crew.IsCompleted)
            {
                GeneralStatus = State.Completed;
                return;
            }
            GeneralStatus = State.Pending;
        }

        #endregion

        #region remarks

        private const string RemarksSectionCode = "REMARKS_AND_RECOMMENDATIONS";
        private const string CommentsQuestionCode = "COMMENTS";
        private const string FinalResultQuestionCode = "FINAL_RESULT";

        private const string PoorPossibleAnswerCode = "POOR";
        private const string StandardMinusAnswerCode = "STANDARD_MINUS";
        private const string StandardAnswerCode = "STANDARD";
        private const string StandardPlusAnswerCode = "STANDARD_PLUS";
        private const string GoodAnswerCode = "GOOD";

        /// <summary>
        /// Set only by CheckCompetencesStatus, once every competence question is completed.
        /// </summary>
        private bool _isFinalResultEnabled;
        private QuestionModel _finalResultQuestion;
        private FreeQuestionModel _commentsQuestion;
        private State _remarksStatus;

        private ValidatableObject<Gardaria.Employee.MVVM.Models.Canvas.CanvasModel> _supervisorSignature;
        public ValidatableObject<Gardaria.Employee.MVVM.Models.Canvas.CanvasModel> SupervisorSignature
        {
            get => _supervisorSignature;
            set => SetProperty(ref _supervisorSignature, value);
        }

        private ValidatableObject<Gardaria.Employee.MVVM.Models.Canvas.CanvasModel> _supervisedSignature;
        public ValidatableObject<Gardaria.Employee.MVVM.Models.Canvas.CanvasModel> SupervisedSignature
        {
            get => _supervisedSignature;
            set => SetProperty(ref _supervisedSignature, value);
        }

        public IMvxAsyncCommand OnRemarksInformationChanged => new MvxAsyncCommand(CheckRemarksStatus);
        public IMvxAsyncCommand OnFinalResultSelectedChanged => new MvxAsyncCommand(OnFinalResultSelected);
        /// <summary>
        /// Assigned from outside and executed by OnFinalResultSelected, so it must be set before a
        /// final result is selected.
        /// </summary>
        private IMvxCommand<QuestionModel> _showFinalCompetenceChangeDialogCommand;
        public IMvxCommand<QuestionModel> ShowFinalCompetenceChangeDialogCommand
        {
            get => _showFinalCompetenceChangeDialogCommand;
            set => SetProperty(ref _showFinalCompetenceChangeDialogCommand, value);
        }

        /// <summary>
        /// Indicador per saber si es pot editar el resultat final,
        /// el que depèn de si s'han minvalittat totes les competències.
        /// </summary>
        public bool IsFinalResultEnabled
        {
            get => _isFinalResultEnabled;
            set => SetProperty(ref _isFinalResultEnabled, value);
        }

        /// <summary>.
        /// Pregunta del resultat final dels resultats
        /// de les competències.
        /// </summary>
        public QuestionModel FinalResult
        {
            get => _finalResultQuestion;
            set => SetProperty(ref _finalResultQuestion, value);
        }

        /// <summary>.
        /// Pregunta de comentaris de l'informe.
        /// </summary>
        public FreeQuestionModel CommentsQuestion
        {
            get => _commentsQuestion;
            set => SetProperty(ref _commentsQuestion, value);
        }

        /// <summary>
        /// Configura l'apartat d'observacions.
        /// </summary>
        /// <param name="sections"></param>
        public void ConfigureRemarks(IEnumerable<Section> sections)
        {
            // The remarks section must exist with both the comments and final result questions;
            // otherwise the code below dereferences null.
            var section = sections.FirstOrDefault(s => s.Code == RemarksSectionCode);

            CommentsQuestion = section.Questions.FirstOrDefault(q => q.Code == CommentsQuestionCode).ToFreeQuestionModel();
            FinalResult = section.Questions.FirstOrDefault(q => q.Code == FinalResultQuestionCode).ToModel();


            // Each signature starts as an empty canvas, so the null guard in CheckRemarksStatus
            // passes after configuration and IsCanvasFilled decides whether the signature is
            // valid.
            SupervisorSignature = new ValidatableObject<Gardaria.Employee.MVVM.Models.Canvas.CanvasModel>()
            {
                Value = new Gardaria.Employee.MVVM.Models.Canvas.CanvasModel()
            };
            SupervisedSignature = new ValidatableObject<Gardaria.Employee.MVVM.Models.Canvas.CanvasModel>()
            {
                Value = new Gardaria.Employee.MVVM.Models.Canvas.CanvasModel()
            };

            // The comments answer becomes mandatory, and both signatures must be drawn; all three
            // share the same empty-text message.
            CommentsQuestion.Answer.Validations.Add(new IsNotNullOrEmptyRule<string>()
            {
                ValidationMessage = AppResources.Report_Error_EmptyText
            });

            SupervisedSignature.Validations.Add(new IsCanvasFilled()
            {
                ValidationMessage = AppResources.Report_Error_EmptyText
            });

            SupervisorSignature.Validations.Add(new IsCanvasFilled()
            {
                ValidationMessage = AppResources.Report_Error_EmptyText
            });
        }

        private async Task OnFinalResultSelected()
        {
            // The dialog command receives the whole final result question. The status check that
            // follows has no awaits and runs synchronously.
            ShowFinalCompetenceChangeDialogCommand.Execute(FinalResult);
            CheckRemarksStatus();
        }

        private async Task CheckRemarksStatus()
        {
            // Before ConfigureRemarks has run these are null, so RemarksStatus keeps its previous
            // value instead of being computed.
            if (SupervisorSignature == null ||
                SupervisedSignature == null ||
                CommentsQuestion == null ||
                FinalResult == null)
            {
                return;
            }

            if (!SupervisorSignature.IsValid ||
                !SupervisedSignature.IsValid ||
                !CommentsQuestion.IsValid ||
                !FinalResult.IsValid)
            {
                RemarksStatus = State.Error;
                return;
            }

            // Valid signatures are not enough for completion: each canvas also needs non-empty
            // Base64 content.
            if (!string.IsNullOrEmpty(SupervisorSignature.Value?.ContentBase64) &&
                !string.IsNullOrEmpty(SupervisedSignature.Value?.ContentBase64) &&
                FinalResult.IsCompleted &&
                CommentsQuestion.IsCompleted)
            {
                RemarksStatus = State.Completed;
                return;
            }

            RemarksStatus = State.Pending;
        }

        public State RemarksStatus
        {
            get => _remarksStatus;
            set => SetProperty(ref _remarksStatus, value);
        }

        /// <summary>
        /// Calcula el resultat final de l'informe en base a
        /// les respostes de les competències. Aquest resultat es podrà
        /// canviar posteriorment pel supervisor.
        /// </summary>
        private void CalculateFinalResult()
        {
            // Si l'usuari ha triat modificar el resultat final no voldrà
            // que la resposta s'armi sola.
            if (FinalResult.IsCalculatedAnswerAvoided)
            {
                return;
            }

            // With no autoevaluation configurations nothing is calculated, and the selected answer
            // is left as it is.
            if (FinalResult.Entity.AutoevaluationConfigurations.IsNullOrEmpty())
            {
                return;
            }

            // Triem la configuració que complim tot i que el resultat sigui de pitjor
            // característica.
            var bestConfigurationFulfill = FinalResult.Entity.AutoevaluationConfigurations.OrderBy(c => PriorityCheckOrder.IndexOf(FinalResult.Entity.PossibleAnswers.FirstOrDefault(a => a.Id == c.GradeAnswerId).Code)).FirstOrDefault(c => FulfillConfigurations(c));

            // Si no en complim cap es dolent.
            var grade = bestConfigurationFulfill?.GradeAnswerId ?? FinalResult.PossibleAnswers.FirstOrDefault(a => a.Entity.Code == PoorPossibleAnswerCode).Entity.Id;
            // Configurations are sorted by the rank of their grade code in PriorityCheckOrder
            // (GOOD 0 to POOR 4), and the first one whose conditions are met gives the grade. For
            // example, with GOOD and STANDARD configurations where only STANDARD's conditions
            // hold, the grade is the STANDARD answer. If none holds, the grade is the Id of the
            // POOR possible answer.
            FinalResult.CalculatedAnswer = FinalResult.PossibleAnswers.FirstOrDefault(a => a.Entity.Id == grade);

            // Replaces whatever answer was selected; the IsCalculatedAnswerAvoided check above is
            // the only thing that prevents this.
            FinalResult.SelectedAnswer.Value = FinalResult.CalculatedAnswer;
        }


        /// <summary>
        /// Returns true only when every conditional of the configuration holds against the current
        /// competence answers. Answer Ids are compared numerically against MinimumGradeAnserId, so
        /// a condition holds when the selected answer's Id is not below the minimum.
        /// </summary>
        private bool FulfillConfigurations(AutoevaluationConfiguration configuration)
        {
            var allFullfill = true;

            // Evitem clonar el objecte complet per no afectar al que està
            // representat visualment a l'avaluació. Volem només les respostes.
            var questions = CompetencesQuestions
                .SelectMany(q => q).Select(q => q.Clone()).ToList();

            // Conditionals with a QuestionId test one question; those without it test a count of
            // questions within a section.
            var pronfileConditions = configuration.AutoevaluationConditionals.Where(c => c.QuestionId.HasValue).ToList();
            var sectionConditions = configuration.AutoevaluationConditionals.Where(c => !c.QuestionId.HasValue).ToList();


            foreach (var condition in pronfileConditions)
            {
                // The question with that Id must exist and have a selected answer. This method is
                // reached only after every competence question reports IsCompleted.
                var answerId = questions.FirstOrDefault(q => q.Entity.Id == condition.QuestionId).SelectedAnswer.Value.Entity.Id;
                if (answerId < condition.MinimumGradeAnserId)
                {
                    allFullfill = false;
                    break;
                }
            }

            if (!allFullfill)
            {
                return allFullfill;
            }

            // En el cas que el condicionant sigui una secció agafem, per cada secció,
            // les preguntes que compleixen amb l'answerId.
            foreach (var condition in sectionConditions)
            {
                // Takes at most Quantity questions from the section whose answer Id reaches the
                // minimum. For example, with Quantity 2, minimum 5 and answers 6, 4 and 7, it
                // takes the questions answered 6 and 7. Quantity must have a value.
                var takenQuestionsForSection = questions.Where(q => q.Entity.SectionId == condition.SectionId &&
                    q.SelectedAnswer.Value.Entity.Id >= condition.MinimumGradeAnserId).Take(condition.Quantity.Value).ToList();

                // Too few qualifying questions fails the configuration. The questions taken are
                // then removed from the cloned list, so a later condition on the same section
                // cannot count them again.
                if (takenQuestionsForSection.Count() < condition.Quantity.Value)
                {
                    allFullfill = false;
                    break;
                }

                // Eliminem les preguntes de sortida de la llista que tenim de totes les de competencies.
                takenQuestionsForSection.ForEach(q => questions.Remove(q));
            }

            // Only the cloned list was changed by the removals; the question models shown in the
            // view are untouched.
            return allFullfill;
        }

        #endregion
    }
}
