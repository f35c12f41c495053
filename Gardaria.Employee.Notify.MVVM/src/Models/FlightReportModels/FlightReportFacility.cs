/*
 * Wraps one flight-report facility entity for binding, tracks whether the user has changed its
 * answers, and derives the shown status and edit rights from that flag and two crew ids.
 * SaveCurrentState snapshots the selected answers and the sub-questions under yes answers into
 * InitialAnswers and InitialFreeQuestions. CheckHasChanges later compares the live section against
 * that snapshot, so it relies on SaveCurrentState having run first unless the entity was saved
 * incomplete. GetEntityAnswers and GetEntityFreeAnswers flatten the section's current selections
 * into entity objects.
 */
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Notify.Entities.DataModel.FlightReport;
using Gardaria.Employee.Notify.Entities.DataModel.FlightReport.Enum;
using Gardaria.Employee.Notify.MVVM.Models.FlightReportModels;
using WelsaLin.CrossCutting;

namespace Gardaria.Employee.Notify.MVVM.Models.FlightReportModels
{
    public class FlightReportFacility : MvxNotifyPropertyChanged
    {
        private FlightReportFacilitySection _section;
        private Gardaria.Employee.Notify.Entities.DataModel.FlightReport.FlightReportFacility _entity;
        private bool _isCollapsed;
        private bool _hasChanges;
        /// <summary>
        /// Compared with _userCrewId in CanEditFacility; both are fixed at construction.
        /// </summary>
        private readonly int _pilotInCommandCrewId;
        private readonly int _userCrewId;

        public FlightReportFacilitySection Section
        {
            get { return _section; }
            set { SetProperty(ref _section, value); }
        }
        public FlightReportFacility(Gardaria.Employee.Notify.Entities.DataModel.FlightReport.FlightReportFacility entity, int pilotInCommandCrewId, int userCrewId, FlightReportFacilitySection section)
        {
            Entity = entity;
            Section = section;
            // An entity already stored as Updated starts out changed, so Status keeps reporting
            // Updated until HasChanges is cleared.
            HasChanges = entity.Status == FlightReportFacilityStatusEnum.Updated;
            IsCollapsed = true;
            SavedIncompleted = entity.SavedIncompleted;
            _pilotInCommandCrewId = pilotInCommandCrewId;
            _userCrewId = userCrewId;
        }
        public Gardaria.Employee.Notify.Entities.DataModel.FlightReport.FlightReportFacility Entity
        {
            get { return _entity; }
            set { SetProperty(ref _entity, value); }

        }
        public bool IsCollapsed
        {
            get { return _isCollapsed; }
            set { SetProperty(ref _isCollapsed, value); }
        }
        public bool HasChanges
        {
            get { return _hasChanges; }
            set
            {
                SetProperty(ref _hasChanges, value);
                // Status and HasCrewCheckInAndIsNotModified are computed from HasChanges and have
                // no setters of their own, so bindings must be told here that they may have
                // changed.
                RaisePropertyChanged(() => Status);
                RaisePropertyChanged(() => HasCrewCheckInAndIsNotModified);
            }
        }
        public bool Validate()
        {
            return Section.Validate();

        }
        public void SaveCurrentState()
        {
            // The snapshot covers the sector question plus every question of the current
            // sub-sections; answers are cloned so later selection changes on the live objects do
            // not alter the snapshot.
            List<FlightReportFacilityQuestion> questions = Section.SectorQuestion.Yield().ToList();
            if (Section.CurrentSections != null) questions.AddRange(Section.CurrentSections.SelectMany(s => s.Questions));
            InitialAnswers = questions.SelectMany(q => q.PossibleAnswers.Where(a => a.IsSelected).Select(FlightReportFacilitySection.CloneAnswer)).ToList();
            // Only sub-questions of questions whose selected answer has code "Y" are kept, each
            // cloned with its number value.
            InitialFreeQuestions = questions.Where(a => a.IsYesSelected).SelectMany(q => q.SubQuestions).
                Select(FlightReportFacilitySection.CloneFreeQuestions).ToList();
        }
        public List<Gardaria.Employee.Notify.Entities.DataModel.FlightReport.FacilityAnswer> GetEntityAnswers()
        {
            List<FacilityAnswer> answers = new List<FacilityAnswer>();
            // The sector answer always comes first, followed by one entry per question of the
            // current sub-sections.
            var sectorAnswer = new FacilityAnswer()
            {
                Id = Section.SectorQuestion.Id,
                QuestionId = Section.SectorQuestion.QuestionId,
                AnswerId = Section.SectorAnswer.Value.AnswerId,
            };

            var otherAnswers = Section.CurrentSections.SelectMany(s => s.Questions).Select(q => new FacilityAnswer()
            {
                Id = q.Id,
                QuestionId = q.QuestionId,
                AnswerId = q.PossibleAnswers.Where(a => a.IsSelected).FirstOrDefault().AnswerId,
            });
            answers.Add(sectorAnswer);
            answers.AddRange(otherAnswers);
            return answers;
        }
        public List<Gardaria.Employee.Notify.Entities.DataModel.FlightReport.FacilityFreeAnswer> GetEntityFreeAnswers()
        {
            List<FacilityFreeAnswer> freeAnswers = new List<FacilityFreeAnswer>();
            // Only questions whose first selected answer has code "Y" produce a free answer, built
            // from the first sub-question and its number value.
            var otherFreeAnswers = Section.CurrentSections.SelectMany(s => s.Questions)
                .Where(q => q.PossibleAnswers.Where(a => a.IsSelected).FirstOrDefault().Code == "Y")
                .Select(q =>
                {
                    var facilityFreeQuestion = q.SubQuestions.FirstOrDefault();
                    return new FacilityFreeAnswer()
                    {
                        Id = facilityFreeQuestion.Id,
                        QuestionId = facilityFreeQuestion.QuestionId,
                        NumberValue = facilityFreeQuestion.NumberValue.Value
                        
                    };
                });

            freeAnswers.AddRange(otherFreeAnswers);
            return freeAnswers;


        }
        public List<FlightReportFacilityAnswer> InitialAnswers { get; set; }
        public List<FlightReportFacilityFreeQuestion> InitialFreeQuestions { get; set; }
        public bool SavedIncompleted { get; set; }
        public bool CheckHasChanges()
        {
            // An entity saved incomplete counts as changed whatever the snapshot holds.
            if (Entity.SavedIncompleted)
                return HasChanges = true;

            var questions = new List<FlightReportFacilityQuestion>() { Section.SectorQuestion };
            // The sub-sections are picked from the current sector answer (finger or remote list)
            // rather than read from CurrentSections.
            if (Section.SectorAnswer.Value != null) questions.AddRange(Section.GetCurrentSectionBySelectedAnswer().SelectMany(s => s.Questions));
            bool hasChanges = false;
            var answers = questions.SelectMany(q => q.PossibleAnswers).Where(a => a.IsSelected).ToList();
            var freeAnswers = questions.Where(a => a.IsYesSelected).SelectMany(q => q.SubQuestions).ToList();
            // The first selected answer that differs from the snapshot ends the scan.
            foreach (var answer in answers)
            {
                hasChanges = HasChangeAnswer(answer);
                if (hasChanges) break;
            }

            if (hasChanges)
                return HasChanges = true;

            // A differing count means a yes answer was added or removed; for example two yes
            // sub-questions in the snapshot and one now gives a change without comparing values.
            if (InitialFreeQuestions.Count != freeAnswers.Count)
                return HasChanges = true;

            foreach (var freeAnswer in freeAnswers)
            {
                hasChanges = HasChangeFreeAnswer(freeAnswer);
                if (hasChanges) break;
            }

            return HasChanges = hasChanges;
        }
        private bool HasChangeAnswer(FlightReportFacilityAnswer answerSelected)
        {
            // The snapshot holds only answers that were selected, so a selected answer missing
            // from it is a new choice: with answer 12 saved and answer 13 picked now, 13 is not
            // found and the result is true.
            var initialAnswer = InitialAnswers.FirstOrDefault(a => a.AnswerId == answerSelected.AnswerId);
            if (initialAnswer == null) return true;
            return answerSelected.IsSelected != initialAnswer.IsSelected;
        }

        private bool HasChangeFreeAnswer(FlightReportFacilityFreeQuestion freeAnswer)
        {
            // Sub-questions are matched by QuestionId, and a question with no saved counterpart
            // counts as changed.
            var initialFreeAnswer = InitialFreeQuestions.FirstOrDefault(a => a.QuestionId == freeAnswer.QuestionId);
            if (initialFreeAnswer == null) return true;
            return freeAnswer.NumberValue.Value != initialFreeAnswer.NumberValue.Value;
        }

        public bool HasCrewCheckInAndIsNotModified => !string.IsNullOrEmpty(Entity.CrewCheckIn) && Status == FlightReportFacilityStatusEnum.Notified;
        /// <summary>
        /// Editable unless the entity is Notified, or when the user is the pilot in command; with
        /// status Notified, pilot crew 7 and user crew 7 this is true, with user crew 9 it is
        /// false.
        /// </summary>
        public bool CanEditFacility => !(Entity?.Status == FlightReportFacilityStatusEnum.Notified) || _pilotInCommandCrewId == _userCrewId;
        public FlightReportFacilityStatusEnum Status
        {
            get
            {
                // Any pending change shows as Updated; otherwise the stored entity status is
                // shown.
                return !HasChanges ? Entity.Status : FlightReportFacilityStatusEnum.Updated;
            }
        }

    }
}
