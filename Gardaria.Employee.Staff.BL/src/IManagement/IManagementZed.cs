using System.Threading.Tasks;

namespace Gardaria.Employee.Staff.BL.IManagement
{
    /// <summary>
    /// Provides the staff discount agreements link.
    /// </summary>
    public interface IManagementZed
    {
        /// <summary>
        /// The returned URL has at most one surrounding pair of double quotes removed.
        /// </summary>
        Task<string> GetZedAgreementsUrl();
    }
}
