/*
 * Groups report sections with a sequence of per-field results for validation.
 */
using System.Collections;
using System.Collections.Generic;
using Gardaria.Employee.Entities.DataModel;

namespace Gardaria.Employee.MVVM.IViewModels
{
    public class ValidationInfo
    {
        public IEnumerable<ReportSection> Sections { get; set; }

        public IEnumerable<FieldResult> Results { get; set; }
    }
}
