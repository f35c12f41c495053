/*
 * Wraps a Holiday for a list cell and derives display strings and flags from it: the date range,
 * request description, day counts, owner name and a status icon file. Every derived property reads
 * Holiday on each access. Replacing Holiday through the setter raises a change notification for
 * Holiday itself through MvvmCross SetProperty.
 */
using System.Collections.Generic;
using MvvmCross.ViewModels;
using Gardaria.Employee.Staff.Entities.DataModel.Holidays;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Resources;

namespace Gardaria.Employee.Staff.MVVM.Models.Holidays
{
    public class HolidaysListItem : MvxNotifyPropertyChanged
    {
        private Holiday _holiday;
        /// <summary>
        /// The year before the one in which the request was created, as text; it labels the
        /// carried-over days in FormattedWorkingDays.
        /// </summary>
        public string LastYear => Holiday.Created.AddYears(-1).Year.ToString();

        public Holiday Holiday 
        { 
            get => _holiday;    
            set => SetProperty(ref _holiday, value); 
        }

        public HolidaysListItem(Holiday holiday)
        {
            // Assigns the field directly, so no change notification is raised during construction.
            _holiday = holiday;
        }

        public string HolidaysRange => $"{Holiday.InitialDate.Date.ToString("dd MMM yyyy")} - {Holiday.EndDate.Date.ToString("dd MMM yyyy")}";

        public string Description => $"{Holiday.Number} {AppResources.Holidays_Cell_Request_Label} {Holiday.Created.ToString("dd MMM yyyy")}";

        public string FormattedWorkingDays
        {
            get
            {
                // Uses the split form only when both yearly counts are present and the last-year
                // count is not zero. With 3 current and 2 last-year days it reads "3 Days(2 of
                // LastYear)"; otherwise it shows BussinesDays. A count of 1, 0 or null takes the
                // singular word, because a null compared with > 1 is false.
                return Holiday.LastYearBusinessDays != null && Holiday.CurrentYearBusinessDays != null && Holiday.LastYearBusinessDays != 0
                    ? $"{Holiday.CurrentYearBusinessDays} {(Holiday.CurrentYearBusinessDays > 1 ? AppResources.Days : AppResources.Day)}({Holiday.LastYearBusinessDays} {AppResources.of} {LastYear})"
                    : $"{Holiday.BussinesDays} {(Holiday.BussinesDays > 1 ? AppResources.Days : AppResources.Day)}";
            }
        }
        public string HolidaysOwnerName => Holiday.EmployeeName != null ? Holiday.EmployeeName : string.Empty;
        public string IconState => AssingIconState(Holiday.Status);
        public string QuantityDays => $"{Holiday.BussinesDays} {(Holiday.BussinesDays > 1 ? AppResources.Days : AppResources.Day)}";
        public HolidaysStatus Status => Holiday.Status;
        public bool IsCancellationRejected => Holiday.Status == HolidaysStatus.CancellationRejected;
        public bool HaveComments => !string.IsNullOrEmpty(Holiday.Comments);
        public bool HaveManagerComments => !string.IsNullOrEmpty(Holiday.ManagerComments);
        public KeyValuePair<string, HolidaysStatus> QuantityPair => new KeyValuePair<string, HolidaysStatus>(QuantityDays, Holiday.Status);
        public bool BussinesAndAvailableDaysTasksDetailVisible => HaveComments || HaveManagerComments;

        /// <summary>
        /// Several statuses share an icon: pending cancellation shows as pending, a rejected
        /// cancellation as approved, and cancelled as denied. Any other status gets an empty
        /// string.
        /// </summary>
        private string AssingIconState(HolidaysStatus state)
        {
            string res = "";
            switch (state)
            {
                case HolidaysStatus.Draft:
                    res = "draft-gasto.svg";
                    break;
                case HolidaysStatus.Pending:
                case HolidaysStatus.PendingCancellation:
                    res = "pending-gasto.svg";
                    break;
                case HolidaysStatus.Approved:
                case HolidaysStatus.CancellationRejected:
                    res = "ok-gasto.svg";
                    break;
                case HolidaysStatus.Denied:
                case HolidaysStatus.Cancelled:
                    res = "ko-gasto.svg";
                    break;
            }

            return res;
        }
    }
}
