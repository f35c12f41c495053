/*
 * Gives a report section view its report builder from the MvvmCross container, resolving the
 * Notify builder contract and otherwise keeping all SectionView behaviour.
 */
using Gardaria.Employee.Notify.Forms.Contracts;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Forms.Contracts;
using Gardaria.Employee.Forms.Controls.Reporting.Sections;
using Xamarin.Forms;
using MvvmCross;

namespace Gardaria.Employee.Notify.Forms.Controls.Reporting.Sections
{
    public class NotifySectionView : SectionView
    {
        public NotifySectionView(ReportSection item, ScrollView parent) : base(item, parent)
        {
            
        }

        /// <summary>
        /// The builder is resolved again on each read of the property, so the container's
        /// registration decides whether reads share one instance.
        /// </summary>
        protected override IReportBuilder ReportBuilder => Mvx.IoCProvider.Resolve<INotifyReportBuilder>();
    }
}
