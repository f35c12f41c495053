/*
 * Models a crew flight report with three editable sections: departure facility, arrival facility
 * and departure delay. Each section is stored as a TextBlob next to the flight identity fields.
 * CheckConflicts compares the OldFlightReport and BackFlightReport snapshots per section and marks
 * edited sections with the crew value from BackFlightReport. GetValidReportToSend then builds a
 * copy in which a section keeps its change flag only if it may be sent. The calculated properties
 * sum up the three sections' flags for listing and sending decisions, and the formatted properties
 * prepare dates and times for display.
 */
using System;
using System.Text;
using SQLiteNetExtensions.Attributes;
using Gardaria.Employee.Entities.DataModel.Base;
using Gardaria.Employee.Entities.DataModel.Users;
using Gardaria.Employee.Notify.Entities.DataModel.FlightReport.Enum;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Notify.Entities.DataModel.FlightReport {
    /// <summary>
    /// The three sections are expected to be non-null for most members; only SavedIncompleted and
    /// IsPendingToSend check for null.
    /// </summary>
    public sealed class FlightReport : BaseEntity, ICloneable, IEquatable<FlightReport> {
        // Constructors
        #region [CONSTRUCTORS]

        public FlightReport() {
            this.CreatedOn = DateTime.UtcNow;
            this.UpdateOn = DateTime.UtcNow;
            this.FacilityArrival = new FlightReportFacility ();
            this.FacilityDeparture = new FlightReportFacility ();
            // The date properties still hold DateTime.MinValue here, because object initializers
            // run after the constructor. A report built with an initializer keeps a delay with
            // MinValue times unless DepartureDelay is reassigned.
            this.DepartureDelay = new FlightReportDelay ( this.ScheduledDateTimeOfDeparture, this.ActualTimeOfDeparture );
        }

        #endregion
        // Public properties
        #region [Public Props]

        public string ReportIdentity { get; set; }


        public int OwnerCrewId { get; set; }

        public int ReportId { get; set; }

        public int FlightNumber { get; set; }

        public int PilotInComandCrewId { get; set; }

        public DateTime OperationDate { get; set; }

        public DateTime ScheduledDateTimeOfDeparture { get; set; }

        public DateTime ActualTimeOfDeparture { get; set; }

        public DateTime CreatedOn { get; set; }

        public DateTime UpdateOn { get; set; }

        public string Departure { get; set; }

        public string Arrival { get; set; }

        public string Aircraft { get; set; }

        public string LegCode { get; set; }

        /// <summary>
        /// True for any non-empty aircraft string, including whitespace.
        /// </summary>
        public bool AircraftVisible {
            get {
                return !string.IsNullOrEmpty ( this.Aircraft );
            }
        }

        public string Carrier { get; set; }

        public bool ConflictsApprovedByUser { get; set; }

        public bool ConflictsNotified { get; set; }

        public bool DelayTimeErrorNotified { get; set; }

        /// <summary>
        /// Used only by CheckConflicts as one side of the comparison. Clone and
        /// GetValidReportToSend do not copy it, so copies carry no snapshots.
        /// </summary>
        [TextBlob ( "OldFlightReportBlobbed" )]
        public FlightReport OldFlightReport { get; set; }

        public string OldFlightReportBlobbed { get; set; }

        [TextBlob ( "BackFlightReportBlobbed" )]
        public FlightReport BackFlightReport { get; set; }

        public string BackFlightReportBlobbed { get; set; }

        [TextBlob ( "FacilityDepartureBlobbed" )]
        public FlightReportFacility FacilityDeparture { get; set; }

        public string FacilityDepartureBlobbed { get; set; }

        [TextBlob ( "FacilityArrivalBlobbed" )]
        public FlightReportFacility FacilityArrival { get; set; }

        public string FacilityArrivalBlobbed { get; set; }

        [TextBlob ( "DelayBlobbed" )]
        public FlightReportDelay DepartureDelay { get; set; }

        public string DelayBlobbed { get; set; }

        #endregion

        #region [PRIVATE METHODS]

        #region [Private Methods]

        /// <summary>
        /// Returns early when the two snapshots agree or the current delay was not edited.
        /// Otherwise it sets the delay's ConflictWithCrew to the back snapshot's CrewCheckIn. On
        /// early return an existing ConflictWithCrew is left as it is.
        /// </summary>
        private static void CheckDelay ( FlightReportDelay oldDelay, FlightReportDelay backDelay, FlightReportDelay currentDelay ) {
            if ( oldDelay.Equals ( backDelay ) || !currentDelay.HasChanges ) {
                return;
            }

            currentDelay.ConflictWithCrew = backDelay.CrewCheckIn;
        }

        /// <summary>
        /// Works the same way as CheckDelay for a facility section.
        /// </summary>
        private static void CheckFacility ( FlightReportFacility oldFacility, FlightReportFacility backFacility, FlightReportFacility currentFacility ) {
            if ( oldFacility.Equals ( backFacility ) || !currentFacility.HasChanges ) {
                return;
            }

            currentFacility.ConflictWithCrew = backFacility.CrewCheckIn;
        }

        #endregion

        #endregion

        #region [PUBLIC METHODS]

        #region [Public Methods]

        /// <summary>
        /// Each section is checked on its own, so the order of the three calls does not matter. The
        /// sections of both snapshots must be non-null.
        /// </summary>
        public void CheckConflicts () {
            // If the comparing is not possible is because there are no conflicts
            if ( this.OldFlightReport == null || this.BackFlightReport == null ) {
                return;
            }

            CheckFacility ( this.OldFlightReport.FacilityDeparture, this.BackFlightReport.FacilityDeparture, this.FacilityDeparture );

            CheckFacility ( this.OldFlightReport.FacilityArrival, this.BackFlightReport.FacilityArrival, this.FacilityArrival );

            CheckDelay ( this.OldFlightReport.DepartureDelay, this.BackFlightReport.DepartureDelay, this.DepartureDelay );
        }

        /// <summary>
        /// The sections are copied through their own Clone methods and replace the ones the
        /// constructor made. ReportIdentity, the two snapshots, ConflictsNotified,
        /// DelayTimeErrorNotified and the blob strings are not copied and start at their defaults.
        /// </summary>
        public FlightReport Clone () {
            return new FlightReport {
                Id = this.Id,
                LastUpdateUtc = this.LastUpdateUtc,
                OwnerCrewId = this.OwnerCrewId,
                ReportId = this.ReportId,
                FlightNumber = this.FlightNumber,
                OperationDate = this.OperationDate,
                ScheduledDateTimeOfDeparture = this.ScheduledDateTimeOfDeparture,
                ActualTimeOfDeparture = this.ActualTimeOfDeparture,
                Departure = this.Departure,
                Arrival = this.Arrival,
                Aircraft = this.Aircraft,
                LegCode = this.LegCode,
                Carrier = this.Carrier,
                CreatedOn = this.CreatedOn,
                UpdateOn = this.UpdateOn,
                ConflictsApprovedByUser = this.ConflictsApprovedByUser,
                PilotInComandCrewId = this.PilotInComandCrewId,
                FacilityArrival = this.FacilityArrival.Clone (),
                FacilityDeparture = this.FacilityDeparture.Clone (),
                DepartureDelay = this.DepartureDelay.Clone ()
            };
        }

        /// <summary>
        /// Adds one "- " line per section whose ConflictWithCrew is set, in the order departure
        /// facility, arrival facility, delay. The pilot in command gets the formatted message with
        /// the section label and the crew value. Other users get only the section label. With no
        /// conflicts the result is an empty string. The user and its CrewData must be non-null.
        /// </summary>
        public String GetReportConflicts ( EmployeeUser user ) {
            var strBuilder = new StringBuilder ();

            if ( !string.IsNullOrEmpty ( this.FacilityDeparture.ConflictWithCrew ) ) {
                strBuilder.AppendLine ( user.CrewData.CrewId == this.PilotInComandCrewId ?
                    $"- {string.Format ( AppResources.FlightReportDetail_User_Pilot_In_Command_Conflict_List, AppResources.FlightReportDetail_Departure_Facility_Conflict, this.FacilityDeparture.ConflictWithCrew )}" :
                    $"- {AppResources.FlightReportDetail_Departure_Facility_Conflict}" );
            }

            if ( !string.IsNullOrEmpty ( this.FacilityArrival.ConflictWithCrew ) ) {
                strBuilder.AppendLine ( user.CrewData.CrewId == this.PilotInComandCrewId ?
                 $"- {string.Format ( AppResources.FlightReportDetail_User_Pilot_In_Command_Conflict_List, AppResources.FlightReportDetail_Arrival_Facility_Conflict, this.FacilityArrival.ConflictWithCrew )}" :
                 $"- {AppResources.FlightReportDetail_Arrival_Facility_Conflict}" );
            }

            if ( !string.IsNullOrEmpty ( this.DepartureDelay.ConflictWithCrew ) ) {
                strBuilder.AppendLine ( user.CrewData.CrewId == this.PilotInComandCrewId ?
                 $"- {string.Format ( AppResources.FlightReportDetail_User_Pilot_In_Command_Conflict_List, AppResources.FlightReportDetail_Departure_Delay_Conflict, this.DepartureDelay.ConflictWithCrew )}" :
                  $"- {AppResources.FlightReportDetail_Departure_Delay_Conflict}" );
            }

            return strBuilder.ToString ();
        }

        /// <summary>
        /// Lists the edited sections as "- " lines and reuses the conflict labels as section names.
        /// With no edits the result is an empty string.
        /// </summary>
        public String GetSectionChanges () {
            var strBuilder = new StringBuilder ();

            if ( this.FacilityDeparture.HasChanges ) {
                strBuilder.AppendLine ( $"- {AppResources.FlightReportDetail_Departure_Facility_Conflict}" );
            }

            if ( this.FacilityArrival.HasChanges ) {
                strBuilder.AppendLine ( $"- {AppResources.FlightReportDetail_Arrival_Facility_Conflict}" );
            }

            if ( this.DepartureDelay.HasChanges ) {
                strBuilder.AppendLine ( $"- {AppResources.FlightReportDetail_Departure_Delay_Conflict}" );
            }

            return strBuilder.ToString ();
        }

        /// <summary>
        /// Every section is always cloned into the result. A section that may not be sent keeps its
        /// data but has HasChanges cleared, so later code can tell which sections to submit.
        /// </summary>
        public FlightReport GetValidReportToSend () {
            var report = new FlightReport {
                Id = this.Id,
                LastUpdateUtc = this.LastUpdateUtc,
                OwnerCrewId = this.OwnerCrewId,
                ReportId = this.ReportId,
                FlightNumber = this.FlightNumber,
                OperationDate = this.OperationDate,
                ScheduledDateTimeOfDeparture = this.ScheduledDateTimeOfDeparture,
                ActualTimeOfDeparture = this.ActualTimeOfDeparture,
                Departure = this.Departure,
                Arrival = this.Arrival,
                Aircraft = this.Aircraft,
                LegCode = this.LegCode,
                Carrier = this.Carrier,
                CreatedOn = this.CreatedOn,
                UpdateOn = this.UpdateOn,
                ConflictsApprovedByUser = this.ConflictsApprovedByUser,
                PilotInComandCrewId = this.PilotInComandCrewId
            };

            // The delay needs changes, no conflict or an approved conflict, no incomplete save,
            // and declared minutes that add up exactly to ATD minus STD. For example, STD 10:00,
            // ATD 10:30 and answers of 20 minutes fail this test and are sent as unchanged.
            if ( this.DepartureDelay.HasChanges
                 && (string.IsNullOrEmpty ( this.DepartureDelay.ConflictWithCrew ) || this.ConflictsApprovedByUser)
                 && !this.DepartureDelay.SavedIncompleted && this.DepartureDelay.IsAllTimeDeclared ) {
                report.DepartureDelay = this.DepartureDelay.Clone ();
            } else {
                // The flightReport is not allowed to send that section
                report.DepartureDelay = this.DepartureDelay.Clone ();
                report.DepartureDelay.HasChanges = false;
            }

            // Facility sections have the same rule as the delay but without the time check.
            if ( this.FacilityArrival.HasChanges
                 && (string.IsNullOrEmpty ( this.FacilityArrival.ConflictWithCrew ) || this.ConflictsApprovedByUser)
                 && !this.FacilityArrival.SavedIncompleted ) {
                report.FacilityArrival = this.FacilityArrival.Clone ();
            } else {
                // The flightReport is not allowed to send that section
                report.FacilityArrival = this.FacilityArrival.Clone ();
                report.FacilityArrival.HasChanges = false;
            }

            if ( this.FacilityDeparture.HasChanges
                 && (string.IsNullOrEmpty ( this.FacilityDeparture.ConflictWithCrew ) || this.ConflictsApprovedByUser)
                 && !this.FacilityDeparture.SavedIncompleted ) {
                report.FacilityDeparture = this.FacilityDeparture.Clone ();
            } else {
                // The flightReport is not allowed to send that section
                report.FacilityDeparture = this.FacilityDeparture.Clone ();
                report.FacilityDeparture.HasChanges = false;
            }

            return report;
        }

        /// <summary>
        /// The date part of OperationDate decides, so different times on the same day match. A
        /// blank LegCode on both sides counts as equal, so null and "" match. The &amp;&amp; binds
        /// tighter than the || in the last clause.
        /// </summary>
        public bool IsSameFlight ( FlightReport report ) {
            return this.FlightNumber == report.FlightNumber && this.OperationDate.Date == report.OperationDate.Date && this.Arrival == report.Arrival
                   && this.Departure == report.Departure
                   && (this.LegCode == report.LegCode || string.IsNullOrWhiteSpace ( this.LegCode ) && string.IsNullOrWhiteSpace ( report.LegCode ));
        }

        /// <summary>
        /// Clears only the incomplete flags. Change flags and answers stay, so the sections can
        /// become pending to send.
        /// </summary>
        public void RemovePossibleIncomplete () {
            this.DepartureDelay.SavedIncompleted = false;
            this.FacilityDeparture.SavedIncompleted = false;
            this.FacilityArrival.SavedIncompleted = false;
        }

        #endregion

        #endregion

        #region [ICloneable Implements] 
        object ICloneable.Clone () {
            return this.Clone ();
        }
        #endregion

        #region [IEquatable] 
        /// <summary>
        /// Only the three sections are compared; flight number, date and route are ignored, and
        /// IsSameFlight is the identity check. Comparison stops at the first section that differs.
        /// </summary>
        public bool Equals ( FlightReport other ) {
            if ( !this.FacilityArrival.Equals ( other?.FacilityArrival ) ) {
                return false;
            }

            if ( !this.FacilityDeparture.Equals ( other?.FacilityDeparture ) ) {
                return false;
            }

            return this.DepartureDelay.Equals ( other?.DepartureDelay );
        }

        #endregion

        #region [CALCULATED PROPERTIES]

        /// <summary>
        /// MinValue is read as "not set" and shown as the not-informed text. Otherwise the time is
        /// shown twice: the stored value with a literal Z, then ToLocalTime with a literal LT. For
        /// example, 14:05 stored as UTC shows "14:05Z - 16:05LT" on a device at UTC+2. A value of
        /// Unspecified kind is also shifted as if it were UTC.
        /// </summary>
        public string ActualTimeOfDepartureFormatted {
            get {

                return (ActualTimeOfDeparture != DateTime.MinValue) ? $"{ActualTimeOfDeparture.ToString("HH:mmZ")} - {ActualTimeOfDeparture.ToLocalTime().ToString("HH:mmLT")}" : AppResources.FlightReportDetail_Delay_TimeNotInformed;

            }
        }

        public string FormattedFlight {
            get { return this.Departure + " - " + this.Arrival; }
        }

        /// <summary>
        /// Day first, for example 07/03/2024-style output with a four-digit year.
        /// </summary>
        public string FlightDateFormatted {
            get { return this.OperationDate.ToString ( "dd/MM/yyyy" ); }
        }

        /// <summary>
        /// Same MinValue rule and two-time display as ActualTimeOfDepartureFormatted.
        /// </summary>
        public string ScheduledTimeOfDepartureFormatted {
            get {

                return (ScheduledDateTimeOfDeparture != DateTime.MinValue) ? $"{ScheduledDateTimeOfDeparture.ToString("HH:mmZ")} - {ScheduledDateTimeOfDeparture.ToLocalTime().ToString("HH:mmLT")}" : AppResources.FlightReportDetail_Delay_TimeNotInformed;

            }

        }

        /// <summary>
        /// True if any one of the three sections was edited.
        /// </summary>
        public bool HasChanges {
            get {
                return this.FacilityDeparture.HasChanges || this.FacilityArrival.HasChanges || this.DepartureDelay.HasChanges;
            }
        }

        public bool HasConflicts {
            get {
                return this.FacilityArrival.HasConflicts || this.FacilityDeparture.HasConflicts || this.DepartureDelay.HasConflicts;
            }
        }

        /// <summary>
        /// Null-safe, unlike HasChanges and HasConflicts, and true if any section was saved
        /// incomplete.
        /// </summary>
        public bool SavedIncompleted {
            get {
                return (this.FacilityDeparture != null && this.FacilityDeparture.SavedIncompleted)
                       || (this.FacilityArrival != null && this.FacilityArrival.SavedIncompleted)
                       || (this.DepartureDelay != null && this.DepartureDelay.SavedIncompleted);
            }
        }

        /// <summary>
        /// Only the two facility sections count; the delay section does not affect completeness.
        /// </summary>
        public bool IsCompleted {
            get {
                return this.FacilityArrival.IsCompleted && this.FacilityDeparture.IsCompleted;
            }
        }

        /// <summary>
        /// A report not yet sent is always pending. A sent report is pending only while some
        /// section has changes that were not saved incomplete.
        /// </summary>
        public bool IsPendingToSend {
            get {
                return (!this.IsSent || ((this.FacilityDeparture != null && this.FacilityDeparture.HasChanges && !this.FacilityDeparture.SavedIncompleted)
                                        || (this.FacilityArrival != null && this.FacilityArrival.HasChanges && !this.FacilityArrival.SavedIncompleted)
                                        || (this.DepartureDelay != null && this.DepartureDelay.HasChanges && !this.DepartureDelay.SavedIncompleted)));
            }
        }

        /// <summary>
        /// No stored flag; sent is inferred from LegCode and Carrier both being non-null, so empty
        /// strings still count as sent.
        /// </summary>
        public bool IsSent {
            get {
                return (this.LegCode != null && this.Carrier != null);
            }
        }

        #endregion


    }
}
