/*
 * Groups a sequence of popup fields under a section name.
 */
using System.Collections.Generic;

namespace Gardaria.Employee.MVVM.Models
{
    public class PopUpSections
    {
        public string SectionName { get; set; }
        public IEnumerable<IPopUpFields> Fields { get; set; }
    }
}
