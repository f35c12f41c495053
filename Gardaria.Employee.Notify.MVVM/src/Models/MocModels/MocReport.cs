/*
 * Holds a bindable report with aircraft, pilot, location and description fields, two timestamps
 * and three attachment lists, and raises a change notification on every assignment, even when the
 * value is unchanged. Setting TechnicalArrivalDateTime derives TechnicalArrivalTimeSpan from it
 * and ReportCreatedDateTime, and that span setter in turn sets HasTechnicalArrival.
 * ReportCreatedDateTime therefore has to be assigned first for the span to reflect both times. The
 * constructor gives each attachment collection an empty instance so bindings start with non-null
 * lists.
 */
using System;
using System.Collections.ObjectModel;
using MvvmCross.ViewModels;
using Gardaria.Employee.MVVM.Models.Utils;
using Gardaria.Employee.Notify.MVVM.Models.MocModels;

namespace Gardaria.Employee.Notify.MVVM.Models.MocModels
{
    public class MocReport : MvxNotifyPropertyChanged
    {
        /// <summary>
        /// Backing stores for the public properties below; the public setters write them directly
        /// and then raise the notification.
        /// </summary>
        string _aircraftCode { get; set; }
        string _pilotCode { get; set; }
        string _description { get; set; }
        string _parking { get; set; }
        string _station { get; set; }
        bool _hasTechnicalArrived { get; set; }
        DateTime? _technicalArrivalDateTime { get; set; }
        DateTime? _reportCreatedDateTime { get; set; }
        TimeSpan? _technicalArrivalTimeSpan { get; set; }
        ObservableCollection<AttachmentFile> _photoFiles { get; set; }
        ObservableCollection<AttachmentFile> _docFiles { get; set; }
        ObservableCollection<AttachmentFile> _mocFiles { get;set; }
        public string AircraftCode
        {
            get => _aircraftCode;
            set { _aircraftCode = value; RaisePropertyChanged(() => AircraftCode); }
        }
        public string PilotCode
        {
            get => _pilotCode;
            set { _pilotCode = value; RaisePropertyChanged(() => PilotCode); }
        }
        public string Description
        {
            get => _description;
            set { _description = value; RaisePropertyChanged(() => Description); }
        }
        public string Parking
        {
            get => _parking;
            set { _parking = value; RaisePropertyChanged(() => Parking); }
        }
        public string Station
        {
            get => _station;
            set { _station = value; RaisePropertyChanged(() => Station); }
        }
        /// <summary>
        /// Also set by TechnicalArrivalTimeSpan's setter, so a direct assignment here lasts only
        /// until the next span assignment overwrites it.
        /// </summary>
        public bool HasTechnicalArrival
        {
            get => _hasTechnicalArrived;
            set { _hasTechnicalArrived = value; RaisePropertyChanged(() => HasTechnicalArrival); }
        }
        public DateTime? TechnicalArrivalDateTime
        {
            get => _technicalArrivalDateTime;
            set {
                _technicalArrivalDateTime = value; 
                RaisePropertyChanged(() => TechnicalArrivalDateTime);
                // Recomputed after the notification. Nullable subtraction yields null when either
                // time is null, which turns HasTechnicalArrival false. Example: created at 10:00
                // and arrived at 10:45 gives 00:45 and true. A later change to
                // ReportCreatedDateTime does not recompute this span.
                TechnicalArrivalTimeSpan = TechnicalArrivalDateTime - ReportCreatedDateTime;
            }
        }
        public DateTime? ReportCreatedDateTime
        {
            get => _reportCreatedDateTime;
            set
            {
                _reportCreatedDateTime = value; 
                RaisePropertyChanged(() => ReportCreatedDateTime);
            }
        }
        public TimeSpan? TechnicalArrivalTimeSpan
        {
            get => _technicalArrivalTimeSpan;
            // HasTechnicalArrival is assigned before this property's own change is raised, so the
            // flag always matches whether a span exists; a negative span, with arrival before
            // creation, still counts as arrived.
            set { _technicalArrivalTimeSpan = value; HasTechnicalArrival = _technicalArrivalTimeSpan.HasValue; RaisePropertyChanged(() => TechnicalArrivalTimeSpan); }
        }
        public ObservableCollection<AttachmentFile> PhotoFiles
        {
            get => _photoFiles;
            set
            {
                _photoFiles = value; RaisePropertyChanged(() => PhotoFiles);
            }
        }
        public ObservableCollection<AttachmentFile> DocFiles
        {
            get => _docFiles;
            set
            {
                _docFiles = value; RaisePropertyChanged(() => DocFiles);
            }
        }
        public ObservableCollection<AttachmentFile> MocFiles
        {
            get => _mocFiles;
            set
            {
                _mocFiles = value; RaisePropertyChanged(() => MocFiles);
            }
        }

        /// <summary>
        /// Replacing a whole collection raises its property change, while adding to one raises only
        /// that collection's own CollectionChanged event.
        /// </summary>
        public MocReport()
        {
            PhotoFiles = new ObservableCollection<AttachmentFile>();
            DocFiles = new ObservableCollection<AttachmentFile>();
            MocFiles = new ObservableCollection<AttachmentFile>();
        }  
    }
}
