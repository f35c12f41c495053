/*
 * Models one facility section with its own questions and, through the sector answer, a choice
 * between two lists of sub-sections. SubSections is split once into finger and remote lists sorted
 * by Order, and selecting a sector answer swaps the matching list into CurrentSections. Replacing
 * CurrentSections resets the questions of the list it replaces to their defaults and re-derives
 * sub-question visibility for the new one. Validate walks the sector answer, the current
 * sub-sections and the section's own questions. The static clone helpers make detached copies used
 * for change snapshots.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.MVVM.Validation.Rules;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.Validation;
using WelsaLin.Domain.FlightReport;

namespace Gardaria.Employee.Notify.MVVM.Models.FlightReportModels
{
    public class FlightReportFacilitySection : MvxNotifyPropertyChanged
    {

        public const string HandlingSectionCode = "Handling";
        public const string AirportSectionCode = "Airport";
        public const string ArrivalSectionCode = "Arrival";
        public const string DepartureSectionCode = "Departure";
        private List<FlightReportFacilitySection> _currentSections;
        private ValidatableObject<FlightReportFacilityAnswer> _sectorAnswer;
        private List<FlightReportFacilitySection> _subSections;
        private bool _areSubSectionsVisible;

        public string Title { get; set; }
        public string Code { get; set; }
        public int Order { get; set; }
        public List<FlightReportFacilityQuestion> Questions { get; set; }
        public KnownFlightReportSector? Sector { get; set; }
        public FlightReportFacilityQuestion SectorQuestion
        {
            get
            {
                // A section with code "Departure" uses its "Departure" question; every other code
                // uses the "Arrival" one, and either may be null.
                return Code == DepartureSectionCode ?
                    Questions?.FirstOrDefault(s => s.Code == DepartureSectionCode) :
                    Questions?.FirstOrDefault(s => s.Code == ArrivalSectionCode);
            }
        }
        public ValidatableObject<FlightReportFacilityAnswer> SectorAnswer
        {
            get { return _sectorAnswer; }
            set
            {
                SetProperty(ref _sectorAnswer, value);
            }
        }

        public bool AreSubSectionsVisible
        {
            get { return _areSubSectionsVisible; }
            set { SetProperty(ref _areSubSectionsVisible, value); }
        }

        public List<FlightReportFacilitySection> CurrentSections
        {
            get { return _currentSections; }
            set
            {
                // Visibility is set before the old list is reset, and an empty list hides the
                // sub-sections just like null.
                AreSubSectionsVisible = value != null && value.Any();
                // Setting the same list again does not reset it, so current answers survive a
                // repeated selection.
                if (_currentSections != null && value != _currentSections)
                {
                    _currentSections?.ForEach(s => s.ResetQuestions());
                }
                // Re-derives each question's sub-question visibility from its current selection; a
                // question with no selection is skipped.
                value?.ForEach(q => q.Questions.ForEach(s => { if (s.SelectedAnswer != null) s.OnSelectedAnswer(s.SelectedAnswer); }));
                SetProperty(ref _currentSections, value);
            }
        }

        public IMvxCommand SectorSelectedCommand
        {
            get
            {
                return new MvxCommand(SectorSelected);
            }
        }
        public List<FlightReportFacilitySection> SubSections
        {
            get { return _subSections; }
            set
            {
                SetProperty(ref _subSections, value);
                // Both lists are rebuilt on every assignment, so sub-sections added to the old
                // list afterwards are not picked up.
                _fingerSections = SubSections?.Where(s => s.Sector == KnownFlightReportSector.Finger).OrderBy(s => s.Order).ToList();
                _remoteSections = SubSections?.Where(s => s.Sector == KnownFlightReportSector.RemoteArrivalOrDeparture).OrderBy(s => s.Order).ToList();

            }
        }
        private List<FlightReportFacilitySection> _fingerSections { get; set; }

        private List<FlightReportFacilitySection> _remoteSections { get; set; }
        public FlightReportFacilitySection()
        {
            // The sector answer must be non-null to validate, and that check only runs when a
            // sector question exists.
            SectorAnswer = new ValidatableObject<FlightReportFacilityAnswer>();
            SectorAnswer.Validations.Add(new IsNotNullOrEmptyRule<FlightReportFacilityAnswer>
            {
                ValidationMessage = AppResources.Report_Error_EmptyText
            });
        }
        public bool Validate()
        {
            bool res = true;
            if (SectorQuestion != null)
                res = SectorAnswer.Validate();

            // q.Validate() is evaluated before && res, so every sub-section and question is
            // validated even after a failure and all error messages are shown.
            CurrentSections?.ForEach(q => res = q.Validate() && res);
            Questions?.ForEach(q => res = q.Validate() && res);
            return res;
        }
        public void SectorSelected()
        {
            // Without a sector answer the current sub-sections stay as they are.
            if (SectorAnswer.Value == null) return;
            CurrentSections = GetCurrentSectionBySelectedAnswer();
        }

        public List<FlightReportFacilitySection> GetCurrentSectionBySelectedAnswer()
        {
            // Any code other than "Finger" selects the remote list.
            return SectorAnswer.Value.Code == "Finger" ? _fingerSections : _remoteSections;
        }

        public void ResetQuestions()
        {
            Questions.ForEach(q => q.ResetQuestion());
        }
        /// <summary>
        /// The copy leaves Id and DefaultAnswer unset, and null sub-question or answer lists stay
        /// null.
        /// </summary>
        public static FlightReportFacilityQuestion CloneQuestions(FlightReportFacilityQuestion question)
        {
            return new FlightReportFacilityQuestion
            {
                QuestionId = question.QuestionId,
                Order = question.Order,
                Title = question.Title,
                Code = question.Code,
                SubQuestions = question.SubQuestions?.Select(CloneFreeQuestions).ToList(),
                PossibleAnswers = question.PossibleAnswers?.Select(CloneAnswer).ToList()
            };
        }

        /// <summary>
        /// The selection flag is copied too, which the change snapshot depends on.
        /// </summary>
        public static FlightReportFacilityAnswer CloneAnswer(FlightReportFacilityAnswer answer)
        {
            return new FlightReportFacilityAnswer
            {
                AnswerId = answer.AnswerId,
                Order = answer.Order,
                Code = answer.Code,
                QuestionId = answer.QuestionId,
                Title = answer.Title,
                IsSelected = answer.IsSelected
            };
        }

        /// <summary>
        /// IsVisible and DefaultValue are not copied; the nested initializer sets the value on the
        /// NumberValue created by the constructor, so the copy keeps its validation rule.
        /// </summary>
        public static FlightReportFacilityFreeQuestion CloneFreeQuestions(FlightReportFacilityFreeQuestion freeQuestion)
        {
            return new FlightReportFacilityFreeQuestion
            {
                Id = freeQuestion.Id,
                QuestionId = freeQuestion.QuestionId,
                Order = freeQuestion.Order,
                Title = freeQuestion.Title,
                NumberValue = { Value = freeQuestion.NumberValue.Value }
            };
        }
    }
}
