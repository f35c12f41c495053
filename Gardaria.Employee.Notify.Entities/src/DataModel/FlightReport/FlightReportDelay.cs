/*
 * Holds the departure delay section of a flight report: scheduled and actual departure times, the
 * list of declared delay answers, a comment and the change, conflict and incomplete-save flags.
 * The derived delay is ATD minus STD, and Status compares it with the sum of the declared minutes.
 * The ActualTimeOfDeparture setter drops a pending change when no delay is left to report.
 * FlightReport reads HasChanges, SavedIncompleted, ConflictWithCrew and IsAllTimeDeclared to
 * decide conflicts and what to send, and uses Clone and Equals for snapshots.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLiteNetExtensions.Attributes;
using Gardaria.Employee.Notify.Entities.DataModel.FlightReport.Enum;

namespace Gardaria.Employee.Notify.Entities.DataModel.FlightReport {
    public class FlightReportDelay : IEquatable<FlightReportDelay> {
        /// <summary>
        /// Backing field, so the setter can re-check the change flags on every assignment.
        /// </summary>
        private DateTime _actualTimeOfDeparture;

        // Public props
        #region [Public Props]

        public int Id { get; set; }

        /// <summary>
        /// An Id of 0 means the section was never sent.
        /// </summary>
        public bool IsSent {
            get {
                return this.Id != 0;
            }
        }

        public int CrewId { get; set; }

        public long ReportId { get; set; }

        public DateTime ScheduledDateTimeOfDeparture { get; set; }

        /// <summary>
        /// If the user said there was no delay, gave no answers and the new time yields NotDelay
        /// (ATD not after STD), the pending change is withdrawn and the answer reset to null. In
        /// the constructor UsersInformDelay is still null, so the first test fails and the
        /// DelayAnswers access, still null at that point, is skipped.
        /// </summary>
        public DateTime ActualTimeOfDeparture {
            get { return this._actualTimeOfDeparture; }
            set {
                this._actualTimeOfDeparture = value;
                if ( this.UsersInformDelay == false && this.HasChanges && !this.DelayAnswers.Any ()
                     && this.Status == FlightReportDelayStatusEnum.NotDelay ) {
                    this.HasChanges = false;
                    this.UsersInformDelay = null;
                }
            }
        }

        public Crew Crew { get; set; }

        public string ConflictWithCrew { get; set; }

        public List<DelayAnswer> DelayAnswers { get; set; }

        public string Comment { get; set; }

        public string CrewCheckIn { get; set; }

        public bool HasChanges { get; set; }

        public bool? UsersInformDelay { get; set; }

        /// <summary>
        /// Complete when answers exist and the save was not incomplete, or when the user explicitly
        /// said there was no delay.
        /// </summary>
        public bool IsCompleted {
            get {
                return (this.DelayAnswers.Any () && !this.SavedIncompleted) || this.UsersInformDelay == false;
            }
        }

        /// <summary>
        /// Sums the TotalMinutes of all answers; an answer without DelayTime adds 0. For example,
        /// 15 and 20 minutes give 35.
        /// </summary>
        public double CurrentMinutesDelcared {
            get {
                return !this.DelayAnswers.Any () ? 0 : this.DelayAnswers.Select ( d => d.DelayTime ).Sum ( t => t?.TotalMinutes ?? 0 );
            }
        }

        /// <summary>
        /// Negative when the flight left early. With an ATD of MinValue the result is a large
        /// negative span.
        /// </summary>
        public TimeSpan DelayTime {
            get { return this.ActualTimeOfDeparture.Subtract ( this.ScheduledDateTimeOfDeparture ); }
        }

        public bool IsAtdInformed {
            get { return this.ActualTimeOfDeparture != DateTime.MinValue; }
        }

        public bool HasConflicts {
            get { return !string.IsNullOrEmpty ( this.ConflictWithCrew ); }
        }

        /// <summary>
        /// The sum must match exactly as doubles. For example, STD 10:00 and ATD 10:35 need answers
        /// totalling 35 minutes. It is false until an ATD is set.
        /// </summary>
        public bool IsAllTimeDeclared {
            get {
                if ( !this.IsAtdInformed ) {
                    return false;
                }

                return this.DelayTime.TotalMinutes == this.CurrentMinutesDelcared;
            }
        }

        /// <summary>
        /// No delay short-circuits to NotDelay. Otherwise later checks override earlier ones:
        /// Pending, then Revision, Modified, Sent, and finally Error for a complete section with a
        /// crew conflict or with an ATD whose minutes do not add up. For example, 35 minutes late
        /// with 20 declared and completed gives Error.
        /// </summary>
        public FlightReportDelayStatusEnum Status {
            get {
                // If there is a ATD and has no delays
                if ( this.IsAtdInformed && this.DelayTime <= TimeSpan.Zero ) {
                    return FlightReportDelayStatusEnum.NotDelay;
                }

                var status = FlightReportDelayStatusEnum.Pending;
                if ( this.HasChanges && this.IsCompleted ) {
                    status = FlightReportDelayStatusEnum.Revision;
                }

                if ( this.HasChanges && this.SavedIncompleted ) {
                    status = FlightReportDelayStatusEnum.Modified;
                }

                if ( this.IsSent && this.IsCompleted && !this.HasChanges ) {
                    status = FlightReportDelayStatusEnum.Sent;
                }

                if ( this.IsCompleted ) {
                    // The single | evaluates both sides but gives the same result as || here.
                    if ( !string.IsNullOrEmpty ( this.ConflictWithCrew ) | (!this.IsAllTimeDeclared && this.IsAtdInformed) ) {
                        status = FlightReportDelayStatusEnum.Error;
                    }
                }

                return status;
            }
        }

        public bool SavedIncompleted { get; set; }

        #endregion

        #region [CONSTRUCTORS]

        public FlightReportDelay ( DateTime std, DateTime atd ) {
            this.ScheduledDateTimeOfDeparture = std;
            this.ActualTimeOfDeparture = atd;
            this.DelayAnswers = Enumerable.Empty<DelayAnswer> ().ToList ();
        }
        #endregion

        #region [IEquatable] 
        /// <summary>
        /// List order does not matter; each answer here only has to appear among the other's
        /// answers, and counts must match. Comments compare trimmed, with null equal to empty.
        /// Times, flags and Id are not compared.
        /// </summary>
        public bool Equals ( FlightReportDelay other ) {
            if ( this.DelayAnswers.Count != other.DelayAnswers.Count ) {
                return false;
            }

            if ( this.DelayAnswers.Any ( answer => !other.DelayAnswers.Any ( e => e.Equals ( answer ) ) ) ) {
                return false;
            }

            return (this.Comment?.Trim () ?? string.Empty) == (other.Comment?.Trim () ?? string.Empty);
        }
        #endregion

        /// <summary>
        /// The answers are cloned one by one, so editing the copy's list leaves the source
        /// untouched. A null or empty source list gives an empty list.
        /// </summary>
        public FlightReportDelay Clone () {
            var newDelayAnswers = new List<DelayAnswer> ();
            if ( this.DelayAnswers != null && this.DelayAnswers.Any () ) {
                foreach ( var answer in this.DelayAnswers ) {
                    newDelayAnswers.Add ( answer.Clone () );
                }
            }

            return new FlightReportDelay ( this.ScheduledDateTimeOfDeparture, this.ActualTimeOfDeparture ) {
                Id = this.Id,
                DelayAnswers = newDelayAnswers,
                SavedIncompleted = this.SavedIncompleted,
                Comment = this.Comment,
                HasChanges = this.HasChanges,
                UsersInformDelay = this.UsersInformDelay,
                Crew = this.Crew,
                ReportId = this.ReportId,
                CrewCheckIn = this.CrewCheckIn,
                ConflictWithCrew = this.ConflictWithCrew,
                CrewId = this.CrewId
            };
        }

        /// <summary>
        /// Clears the user's input and flags but keeps Id, times, crew data and CrewCheckIn, so the
        /// section can be filled in again for the same flight.
        /// </summary>
        public void Reset () {
            this.SavedIncompleted = false;
            this.UsersInformDelay = null;
            this.DelayAnswers = new List<DelayAnswer> ();
            this.ConflictWithCrew = null;
            this.HasChanges = false;
            this.Comment = null;
        }
    }
}
