/*
 * Gives the section view its report builder from whatever the MvvmCross container registers as
 * IStaffReportBuilder.
 */
using MvvmCross;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Forms.Contracts;
using Gardaria.Employee.Forms.Controls.Reporting.Sections;
using Gardaria.Employee.Staff.Forms.Contracts;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Controls.Reporting.Sections
{
    public class StaffSectionView : SectionView
    {
        /// <summary>
        /// Resolved on each read, not cached, so IStaffReportBuilder must be registered before the
        /// base class first reads this property.
        /// </summary>
        protected override IReportBuilder ReportBuilder => Mvx.IoCProvider.Resolve<IStaffReportBuilder>();

        public StaffSectionView(ReportSection item, ScrollView parent) : base(item, parent)
        {
        }
    }
}
