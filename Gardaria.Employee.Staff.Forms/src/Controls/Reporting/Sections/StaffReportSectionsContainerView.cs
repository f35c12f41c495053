/*
 * Makes the accordion build each report section as a StaffSectionView, passing this container as
 * that view's scroll parent.
 */
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Forms.Controls.Reporting.Sections;

namespace Gardaria.Employee.Staff.Forms.Controls.Reporting.Sections
{
    public class StaffReportSectionsContainerView : AccordionView
    {
        protected override SectionView GetReportSectionContainer(ReportSection rs)
        {
            return new StaffSectionView(rs, this);
        }
    }
}
