/*
 * Selects which reports to load and whether to include their sections; by default sections are
 * included and the list of reports is empty.
 */
using System.Collections.Generic;
using System.Linq;

namespace Gardaria.Employee.Notify.DL.Filters
{
    public class ReportFilter
    {
        public IList<string> ReportsAbleToGet { get; set; }

        public bool IncludeSections { get; set; }

        public ReportFilter()
        {
            IncludeSections = true;
            ReportsAbleToGet = Enumerable.Empty<string>().ToList();
        }
    }
}
