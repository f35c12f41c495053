using Gardaria.Employee.Forms.Contracts;

namespace Gardaria.Employee.Staff.Forms.Contracts
{
    /// <summary>
    /// The report builder of the staff area, registered apart from the core one so the staff
    /// report sections resolve their own builder.
    /// </summary>
    public interface IStaffReportBuilder : IReportBuilder
    {
    }
}
