/*
 * Holds one crew member's facility answers for a flight report and works out its status from the
 * saved id, the answers, and the change and conflict flags. Answers and FreeAnswers are stored by
 * SQLite-Net Extensions as text in the two Blobbed columns. Equals compares only the answer lists,
 * and Clone copies each answer through its own Clone, so edits on the copy leave the original's
 * lists alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLiteNetExtensions.Attributes;
using Gardaria.Employee.Notify.Entities.DataModel.FlightReport.Enum;

namespace Gardaria.Employee.Notify.Entities.DataModel.FlightReport
{
    public class FlightReportFacility : IEquatable<FlightReportFacility>
    {
        public long Id { get; set; }
        public int CrewId { get; set; }
        public string CrewCheckIn { get; set; }

        [TextBlob("AnswersBlobbed")]
        public List<FacilityAnswer> Answers { get; set; }
        public string AnswersBlobbed { get; set; }

        [TextBlob("FreeAnswersBlobbed")]
        public List<FacilityFreeAnswer> FreeAnswers { get; set; }
        public string FreeAnswersBlobbed { get; set; }

        /// <summary>
        /// Id 0 marks a facility never saved; a saved one counts as sent only while it has no
        /// unsaved changes.
        /// </summary>
        public bool IsSent => Id != 0 && !HasChanges;
        /// <summary>
        /// Only the multiple-choice answers count, so free answers alone leave it incomplete.
        /// </summary>
        public bool IsCompleted => Answers.Any();
        public bool HasChanges { get; set; }
        public bool HasConflicts => !string.IsNullOrEmpty(ConflictWithCrew);
        public FlightReportFacilityStatusEnum Status
        {
            get
            {
                // The checks run in order and a later match overwrites an earlier one, so Error
                // beats Sent, and Modified beats Revision. Example: Id 5, two answers and
                // HasChanges false give Sent; setting ConflictWithCrew then gives Error. Pending
                // stays when nothing matches, as for a new facility with no answers.
                FlightReportFacilityStatusEnum status = FlightReportFacilityStatusEnum.Pending;

                if (IsSent == false && IsCompleted && HasChanges == true) 
                {  
                    status = FlightReportFacilityStatusEnum.Revision;
                }

                if (HasChanges == true && SavedIncompleted == true)
                {
                    status = FlightReportFacilityStatusEnum.Modified;
                }

                if (IsSent == true && IsCompleted && HasChanges == false) 
                { 
                    status = FlightReportFacilityStatusEnum.Sent; 
                }

                if (!string.IsNullOrEmpty(ConflictWithCrew)) 
                { 
                    status = FlightReportFacilityStatusEnum.Error; 
                }

                return status;
            }
        }            
        public bool SavedIncompleted { get; set; }
        public bool ConflictsNotified { get; set; }
        public string ConflictWithCrew { get; set; }

        public FlightReportFacility()
        {
            Answers = new List<FacilityAnswer>();
            FreeAnswers = new List<FacilityFreeAnswer>();
        }

        /// <summary>
        /// Counts must match and each answer here must have an equal one in the other list;
        /// duplicates are not tallied, so [a, a] equals [a, b] when checked from the first side.
        /// Ids and flags are not compared.
        /// </summary>
        public bool Equals(FlightReportFacility other)
        {
            var isEqual = other.Answers.Count == Answers.Count &&
                Answers.TrueForAll(facilityAnswer => other.Answers.Any(ao => ao.Equals(facilityAnswer)));

            var isEqualFree = other.FreeAnswers.Count == FreeAnswers.Count
                && FreeAnswers.TrueForAll(facilityfreedAnswer => other.FreeAnswers
                .Any(ao => ao.Equals(facilityfreedAnswer)));

            return isEqual && isEqualFree;
        }

        /// <summary>
        /// A null list on the source becomes an empty list on the copy.
        /// </summary>
        public FlightReportFacility Clone()
        {
            var newAnswers = new List<FacilityAnswer>();
            if (Answers != null && Answers.Any())
            {
                foreach (var answer in Answers)
                    newAnswers.Add(answer.Clone());
            }

            var newFreeAnswers = new List<FacilityFreeAnswer>();
            if (FreeAnswers != null && FreeAnswers.Any())
            {
                foreach (var freeAnswer in FreeAnswers)
                    newFreeAnswers.Add(freeAnswer.Clone());
            }

            return new FlightReportFacility()
            {
                Id = Id,
                CrewId = CrewId,
                Answers = newAnswers,
                FreeAnswers = newFreeAnswers,
                ConflictWithCrew = ConflictWithCrew,
                SavedIncompleted = SavedIncompleted,
                CrewCheckIn = CrewCheckIn,
                HasChanges = HasChanges
            };
        }
    }
}
