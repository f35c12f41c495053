/*
 * Groups what a holiday request needs: the information request, the user's holiday info and the
 * holidays summary.
 */
using Gardaria.Employee.Staff.Entities.DataModel.Holidays;
using Gardaria.Employee.Staff.Holidays.Entities.Request;
using Gardaria.Employee.Staff.Holidays.Entities.Response;

namespace Gardaria.Employee.Staff.MVVM.Models.Holidays
{
    public class HolidaysRequestContainer
    {
        public HolidayInformationRequest InformationRequest { get; set; }

        public HolidaysUserInfo UserInfo { get; set; }

        public HolidaysSummaryDto HolidaysSummary { get; set; }
    }
}
