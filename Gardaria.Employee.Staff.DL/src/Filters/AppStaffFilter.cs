/*
 * Holds query options for staff menus: the permitted menu ids, starting empty, and an
 * include-sections flag that defaults to true.
 */
using System.Collections.Generic;

namespace Gardaria.Employee.Staff.DL.Filters
{
    public class AppStaffFilter
    {
        public IList<string> AppStaffMenuAbleToGet { get; set; }
        public bool IncludeSections { get; set; }

        public AppStaffFilter()
        {
            IncludeSections = true;
            AppStaffMenuAbleToGet = new List<string>();
        }
    }
}
