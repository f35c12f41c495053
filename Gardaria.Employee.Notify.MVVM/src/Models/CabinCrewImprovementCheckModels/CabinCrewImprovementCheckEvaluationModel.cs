/*
 * Holds one cabin crew evaluation as a view model and tracks a State for each of four sections:
 * general data, competences, values, and remarks with signatures. The Configure methods build the
 * question sets from the section list; call them before Validate, IsValid, CheckAllSectionsStatus
 * or the competence and value checks, because those read the collections without null checks.
 * Status checks are chained: a fully answered competence set computes the final result, which
 * decides whether comments are mandatory and then refreshes the remarks status.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using MvvmCross.Binding.BindingContext;
using Newtonsoft.Json;
using System.Collections.Generic;
using WelsaLin.Domain.CabinCrewImprovementCheck.ValueObject;
using System.Threading.Tasks;
using System.Linq;
using WelsaLin.CrossCutting;
using System;
using Gardaria.Employee.MVVM.Models.Canvas;
using Gardaria.Employee.MVVM.Validation.Rules;
using Gardaria.Employee.Services.Validation;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Entities.DataModel.Users;
using Gardaria.Employee.MVVM.Models.Enums;
using Gardaria.Employee.Notify.MVVM.Extensions;

namespace Gardaria.Employee.Notify.MVVM.Models.CabinCrewImprovementCheckModels
{
	public class CabinCrewImprovementCheckEvaluationModel : MvxViewModel
	{
		public CabinCrewImprovementCheckFlightModel Flight { get; private set; }

		public CabinCrewImprovementCheckCrewModel Crew { get; private set; }

		private EmployeeUser _supervisor;
		public EmployeeUser Supervisor
		{
			// SetProperty raises a property change notification, so bound views refresh when the
			// supervisor is replaced.
			get => _supervisor;
			set => SetProperty(ref _supervisor, value);
		}

		private MvxBindingContext _bindingContext;
		[JsonIgnore]
		public MvxBindingContext BindingContext // MvxBindingContext is lazy-loaded on first access
		{
			// The getter creates the context on first read and reuses it afterwards; the setter
			// stores nothing.
			get
			{
				if (_bindingContext == null)
				{
					_bindingContext = new MvxBindingContext(this);
				}
				return _bindingContext;
			}
			private set { }
		}

		public CabinCrewImprovementCheckEvaluationModel(CabinCrewImprovementCheckFlightModel flight, CabinCrewImprovementCheckCrewModel crew)
		{
			this.Flight = flight;
			this.Crew = crew;

			this.BindingContext = new MvxBindingContext(this);

			// Gives GeneralStatus a value from the start; the Configure methods have not run yet,
			// so only the general section is checked here.
			CheckGeneralStatus();
		}

		/// <summary>
		/// True once ConfigureCompetences has assigned the competence groups.
		/// </summary>
		public bool IsLoaded => CompetencesQuestions != null;

		public bool Validate()
		{
			bool isFlightValid = this.Flight.Validate();
			bool isCrewValid = this.Crew.Validate();

			bool competencesAndValuesValid = true;
			CompetencesQuestions.SelectMany(q => q)
				.ForEach(q => competencesAndValuesValid &= q.Validate());

			ValuesQuestions.SelectMany(q => q)
				.ForEach(q => competencesAndValuesValid &= q.Validate());

			return isFlightValid
				& isCrewValid
				&& competencesAndValuesValid
				& CommentsQuestion.Validate()
				& FinalResult.Validate()
				& SupervisedSignature.Validate()
				& SupervisorSignature.Validate();
		}

		/// <summary>
		/// Reads the cached IsValid results and runs no rules itself. The comments count as valid
		/// when they carry no rules, which is the case while the final result does not require a
		/// comment.
		/// </summary>
		public bool IsValid
		{
			get
			{
				return Flight.IsValid
				& Crew.IsValid
				& CompetencesQuestions.SelectMany(q => q).All(q => q.IsValid)
				& ValuesQuestions.SelectMany(q => q).All(q => q.IsValid)
				& (!CommentsQuestion.Answer.Validations.Any() || CommentsQuestion.IsValid)
				& FinalResult.IsValid
				& SupervisedSignature.IsValid
				& SupervisorSignature.IsValid;
			}
		}

		public void CheckAllSectionsStatus()
		{
			// Competences run before remarks, so a completed competence set can update FinalResult
			// before the remarks status is computed.
			CheckGeneralStatus();
			CheckCompetencesStatus();
			CheckRemarksStatus();
			CheckValuesStatus();
		}

		#region General

		private Gardaria.Employee.MVVM.Models.Enums.State _generalStatus;
		public Gardaria.Employee.MVVM.Models.Enums.State GeneralStatus
		{
			get => _generalStatus;
			set => SetProperty(ref _generalStatus, value);
		}

		[JsonIgnore]
		public IMvxAsyncCommand OnGeneralInformationChanged => new MvxAsyncCommand(() => CheckGeneralStatus());

		private async Task CheckGeneralStatus()
		{
			// Invalid takes precedence over completion: an invalid flight or crew gives Invalid
			// even when both are filled in.
			if(!Flight.IsValid || !Crew.IsValid)
			{
				GeneralStatus = State.Invalid;
				return;
			}

			if (Flight.IsCompleted && Crew.IsCompleted)
				GeneralStatus = State.Completed;
			else
				GeneralStatus = State.Ongoing;
		}

		#endregion

		#region Competences

		private const string EvaluationCompetencesCode = "COMPETENCE_EVALUATION";

		private Gardaria.Employee.MVVM.Models.Enums.State _competencesStatus;
		public Gardaria.Employee.MVVM.Models.Enums.State CompetencesStatus
		{
			get => _competencesStatus;
			set => SetProperty(ref _competencesStatus, value);
		}

		private MvxObservableCollection<ObservableGroupCollection<string, QuestionModel>> _competencesQuestions;
		public MvxObservableCollection<ObservableGroupCollection<string, QuestionModel>> CompetencesQuestions
		{
			get => _competencesQuestions;
			set => SetProperty(ref _competencesQuestions, value);
		}

		private IMvxCommand<QuestionModel> _navigateToQuestionCommand;
		[JsonIgnore]
		public IMvxCommand<QuestionModel> NavigateToQuestionCommand
		{
			get => _navigateToQuestionCommand;
			set => SetProperty(ref _navigateToQuestionCommand, value);
		}

		public void ConfigureCompetences(IEnumerable<SectionCcic> sections)
		{
			// The competence section must be present, because there is no empty fallback here as
			// in ConfigureValues.
			CompetencesQuestions = sections.FirstOrDefault(s => s.Code == EvaluationCompetencesCode).SubSections.ToGroupQuestionModel(AppResources.Report_Error_EmptySelect);
		}

		public void CheckCompetencesStatus()
		{
			IEnumerable<QuestionModel> competences = CompetencesQuestions.SelectMany(q => q);
			// Invalid outranks the other states. Only when every competence is answered is the
			// final result calculated.
			if (competences.Any(q => !q.IsValid))
				CompetencesStatus = State.Invalid;
			else if (competences.All(q => q.IsCompleted))
			{
				CompetencesStatus = State.Completed;
				CalculateFinalResult();
			}
			else
				CompetencesStatus = State.Ongoing;
		}
		#endregion

		#region Valores

		private const string ValuesSectionCode = "VALUE";

		private Gardaria.Employee.MVVM.Models.Enums.State _valuesStatus;
		public Gardaria.Employee.MVVM.Models.Enums.State ValuesStatus
		{
			get => _valuesStatus;
			set => SetProperty(ref _valuesStatus, value);
		}

		private MvxObservableCollection<ObservableGroupCollection<string, QuestionModel>> _valuesQuestions;
		public MvxObservableCollection<ObservableGroupCollection<string, QuestionModel>> ValuesQuestions
		{
			get => _valuesQuestions;
			set => SetProperty(ref _valuesQuestions, value);
		}

		[JsonIgnore]
		public IMvxCommand OnValueRating
		{
			get { return new MvxCommand(CheckValuesStatus); }
		}

		public void ConfigureValues(IEnumerable<SectionCcic> sections)
		{
			// Without a values section the collection is empty. The check then finds no invalid
			// item, and All over nothing is true, so ValuesStatus becomes Completed.
			var valuesSection = sections.FirstOrDefault(s => s.Code == ValuesSectionCode);
			if(valuesSection == null)
			{
				ValuesQuestions = new MvxObservableCollection<ObservableGroupCollection<string, QuestionModel>>();
				return;
			}

			ValuesQuestions = valuesSection.SubSections.ToGroupQuestionModel(AppResources.Report_Error_EmptyText);
		}

		private void CheckValuesStatus()
		{
			List<QuestionModel> values = ValuesQuestions.SelectMany(q => q).ToList();
			if (values.Any(q => !q.IsValid))
				ValuesStatus = State.Invalid;
			else if (values.All(q => q.IsCompleted))
				ValuesStatus = State.Completed;
			else
				ValuesStatus = State.Ongoing;
		}
		#endregion

		#region Observaciones y Feedbacks

		private const string RemarksSectionCode = "REMARKS_AND_RECOMMENDATIONS";
		private const string CommentsQuestionCode = "COMMENTS";
		private const string FinalResultQuestionCode = "FINAL_RESULT";

		private const string PoorPossibleAnswerCode = "POOR";
		private const string StandardMinusAnswerCode = "STANDARD_MINUS";
		private const string StandardAnswerCode = "STANDARD";
		private const string StandardPlusAnswerCode = "STANDARD_PLUS";
		private const string GoodAnswerCode = "GOOD";


		/// <summary>
		/// Runs from worst to best. CalculateFinalResult uses the position in this list to choose
		/// the lowest competence grade.
		/// </summary>
		private readonly List<string> _priorityCheckOrder = new List<string>
		{
			PoorPossibleAnswerCode,
			StandardMinusAnswerCode,
			StandardAnswerCode,
			StandardPlusAnswerCode,
			GoodAnswerCode
		};

		/// <summary>
		/// Final result codes that make the comments question mandatory. The better grades,
		/// STANDARD_PLUS and GOOD, leave comments optional.
		/// </summary>
		private readonly List<string> _codesForMandatoryComment = new List<string>
		{
			PoorPossibleAnswerCode,
			StandardMinusAnswerCode,
			StandardAnswerCode
		};


		private bool _isFinalResultEnabled;
		public bool IsFinalResultEnabled
		{
			get => _isFinalResultEnabled;
			set => SetProperty(ref _isFinalResultEnabled, value);
		}

		private QuestionModel _finalResultQuestion;
		public QuestionModel FinalResult
		{
			get => _finalResultQuestion;
			set => SetProperty(ref _finalResultQuestion, value);
		}

		private FreeQuestionModel _commentsQuestion;
		public FreeQuestionModel CommentsQuestion
		{
			get => _commentsQuestion;
			set => SetProperty(ref _commentsQuestion, value);
		}

		private ValidatableObject<CanvasModel> _supervisorSignature;
		public ValidatableObject<CanvasModel> SupervisorSignature
		{
			get => _supervisorSignature;
			set => SetProperty(ref _supervisorSignature, value);
		}

		private ValidatableObject<CanvasModel> _supervisedSignature;
		public ValidatableObject<CanvasModel> SupervisedSignature
		{
			get => _supervisedSignature;
			set => SetProperty(ref _supervisedSignature, value);
		}

		private Gardaria.Employee.MVVM.Models.Enums.State _remarksStatus;
		public Gardaria.Employee.MVVM.Models.Enums.State RemarksStatus
		{
			get => _remarksStatus;
			set => SetProperty(ref _remarksStatus, value);
		}

		[JsonIgnore]
		public IMvxAsyncCommand OnRemarksInformationChanged
		{
			get => new MvxAsyncCommand(() => CheckRemarksStatus());
		}

		public void ConfigureRemarks(IEnumerable<SectionCcic> sections)
		{
			SectionCcic remarksSection = sections.FirstOrDefault(s => s.Code == RemarksSectionCode);
			// The remarks section, the comments question and the final result question must all be
			// present, because their lookups are dereferenced without checks.
			CommentsQuestion = remarksSection.Questions.FirstOrDefault(q => q.Code == CommentsQuestionCode).ToFreeQuestionModel();
			FinalResult = remarksSection.Questions.FirstOrDefault(q => q.Code == FinalResultQuestionCode).ToModel(AppResources.Report_Error_EmptySelect);
			// Both signatures start as empty canvases with an IsCanvasFilled rule, so they fail
			// validation until they are drawn on.
			SupervisorSignature = new ValidatableObject<CanvasModel>
			{
				Value = new CanvasModel()
			};
			SupervisedSignature = new ValidatableObject<CanvasModel>
			{
				Value = new CanvasModel()
			};
			SupervisedSignature.Validations.Add(new IsCanvasFilled { ValidationMessage = AppResources.Report_Error_EmptyText });
			SupervisorSignature.Validations.Add(new IsCanvasFilled { ValidationMessage = AppResources.Report_Error_EmptyText });
		}

		private async Task CheckRemarksStatus()
		{
			// Returns before ConfigureRemarks has run, leaving RemarksStatus unchanged.
			if (SupervisorSignature == null || SupervisedSignature == null || CommentsQuestion == null || FinalResult == null)
				return;

			// Comments only affect validity when CheckCommentsMandatory has attached a rule.
			bool isCommentsValid = !CommentsQuestion.Answer.Validations.Any() || CommentsQuestion.IsValid;

			if (!SupervisorSignature.IsValid || !SupervisedSignature.IsValid || !isCommentsValid || !FinalResult.IsValid)
			{
				RemarksStatus = State.Invalid;
				return;
			}

			bool isCommentsCompleted = !CommentsQuestion.Answer.Validations.Any() || CommentsQuestion.IsCompleted;

			// Completed needs both signatures to hold base64 content, an answered final result,
			// and an answered comment when one is required. Anything less gives Ongoing.
			if (!string.IsNullOrEmpty(SupervisorSignature.Value.ContentBase64) && !string.IsNullOrEmpty(SupervisedSignature.Value.ContentBase64) && FinalResult.IsCompleted && isCommentsCompleted)
				RemarksStatus = State.Completed;
			else
				RemarksStatus = State.Ongoing;
		}

		private void CalculateFinalResult()
		{
			// When IsCalculatedAnswerAvoided is set, the grade chosen on FinalResult is kept and
			// nothing is recalculated.
			if (FinalResult.IsCalculatedAnswerAvoided)
				return;

			// Orders the chosen competence codes by their position in _priorityCheckOrder and
			// takes the first. For example, answers STANDARD_PLUS, POOR and GOOD sit at positions
			// 3, 0 and 4, so POOR wins.
			string answerCode = CompetencesQuestions
				.SelectMany(gq => gq)
				.Select(q => q.SelectedAnswer.Value.Entity.Code)
				.OrderBy(c => _priorityCheckOrder.IndexOf(codeOrder => codeOrder == c))
				.FirstOrDefault();

			// Maps the code to the Id of the matching possible answer, then looks that answer up
			// by Id. It becomes both the calculated and the selected answer.
			int grade = FinalResult.PossibleAnswers.FirstOrDefault(a => a.Entity.Code == answerCode).Entity.Id;
			FinalResult.CalculatedAnswer = FinalResult.PossibleAnswers.FirstOrDefault(a => a.Entity.Id == grade);
			FinalResult.SelectedAnswer.Value = FinalResult.CalculatedAnswer;

			// Runs after the selection changes so that the comment rule and the remarks status
			// match the new grade.
			CheckCommentsMandatory();
			CheckRemarksStatus();
		}

		private void CheckCommentsMandatory()
		{
			// With no selected code the existing comment rules stay as they are.
			if (string.IsNullOrEmpty(FinalResult?.SelectedAnswer?.Value?.Entity?.Code))
				return;

			string answer = FinalResult?.SelectedAnswer?.Value?.Entity?.Code;
			// POOR, STANDARD_MINUS and STANDARD add a non-empty rule to the comment answer.
			if (_codesForMandatoryComment.Contains(answer))
				CommentsQuestion.Answer.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = AppResources.Report_Error_EmptyText });
			else
			{
				// Better grades remove the rules and reset validity and errors, which clears a
				// comment error left over from an earlier low grade.
				CommentsQuestion.Answer.Validations.Clear();
				CommentsQuestion.Answer.IsValid = true;
				CommentsQuestion.Answer.Errors.Clear();
			}
		}
		#endregion
	}
}
