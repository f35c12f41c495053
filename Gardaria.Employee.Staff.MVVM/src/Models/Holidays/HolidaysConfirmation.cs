/*
 * Carries what a holiday confirmation view shows: the date range, status, business days, comments,
 * menu title, the underlying Holiday and a deep-linking flag. From these it derives a display
 * title and a comments flag.
 */
using System;
using Gardaria.Employee.Staff.Entities.DataModel.Holidays;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Resources;

namespace Gardaria.Employee.Staff.MVVM.Models.Holidays
{
    public class HolidaysConfirmation
    {
        public DateTime InitialDate { get; set; }

        public DateTime EndDate { get; set; }

        public bool HaveComments => !string.IsNullOrEmpty(Comments);

        public string EventName
        {
            get
            {
                // Both dates are formatted as "dd MMM yyyy" under the current culture, so the
                // month abbreviation follows the device language.
                return $"{AppResources.MainPage_Holidays} {InitialDate.ToString("dd MMM yyyy")} - {EndDate.ToString("dd MMM yyyy")}";
            }
        }

        public HolidaysStatus Status { get; set; }

        public int? BussinesDays { get; set; }

        public string BussinesDaysText { get; set; }

        public string Comments { get; set; }

        public string MenuTitle { get; set; }

        public Holiday Holiday { get; set; }

        public bool DeepLinking { get; set; }
    }
}
