/*
 * Result object bundling report sections and fields with three reload flags; each flag is set
 * explicitly to false in the constructor, so a caller sets only the ones it needs.
 */
using System.Collections.Generic;
using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.MVVM.IViewModels
{
    public class ProcessResultsResult
    {
        public IEnumerable<ReportSection> Sections { get; set; }
        public IEnumerable<ReportField> Fields { get; set; }
        public bool ReloadReport { get; set; }
        public bool ReloadSection { get; set; }
        public bool ReloadFieldValues { get; set; }
        /// <summary>
        /// The assignments match the bool defaults but state them explicitly, so a fresh result
        /// requests no reload of report, section or field values.
        /// </summary>
        public ProcessResultsResult()
        {
            ReloadReport = false;
            ReloadSection = false;
            ReloadFieldValues = false;
        }
    }
}
