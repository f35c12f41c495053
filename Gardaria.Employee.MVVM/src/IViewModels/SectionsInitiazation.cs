/*
 * Pairs a sequence of report sections with a newly created report instance.
 */
using System.Collections.Generic;
using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.MVVM.IViewModels
{
    public class SectionsInitiazation
    {
        public IEnumerable<ReportSection> Sections { get; set; }
        public ReportInstance NewReportInstance { get; set; }
    }
}
