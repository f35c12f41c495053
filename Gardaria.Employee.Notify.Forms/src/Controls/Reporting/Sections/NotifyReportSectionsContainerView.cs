/*
 * Wraps every report section the accordion builds in a NotifySectionView, passing the accordion
 * itself as the section's parent.
 */
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Forms.Controls.Reporting.Sections;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Controls.Reporting.Sections
{
    public class NotifyReportSectionsContainerView : AccordionView
    {
        protected override SectionView GetReportSectionContainer(ReportSection rs)
        {
            return new NotifySectionView(rs, this);
        }
    }
}
