/*
 * Logs the user out only after pending reports have been dealt with. If any reports are pending
 * and sending them fails, a LogoutException is thrown and the logout service is never called. Both
 * dependencies are resolved from the MvvmCross IoC container when the object is built.
 */
using System.Threading.Tasks;
using Gardaria.Employee.BL.Exceptions;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Notify.BL.IManagement;
using Gardaria.Employee.Services.IServices;
using Mvx = MvvmCross.Mvx;

namespace Gardaria.Employee.Notify.BL.Management
{
    /// <summary>
    /// BL class for logout, sending the pending reports before logging out.
    /// </summary>
    public class ManagementLogout : ManagementNotifyBase, IManagementNotifyCustomLogout, IManagementLogout
    {
        #region Fields

        private readonly ILogoutService _logoutService;
        private readonly IManagementReportInstance _managementReportInstances;
        #endregion
        #region Ctor

        public ManagementLogout()
        {
            _logoutService = Mvx.IoCProvider.Resolve<ILogoutService>();
            _managementReportInstances = Mvx.IoCProvider.Resolve<IManagementReportInstance>();
        }
        #endregion

        public async Task TryLogoutAsync()
        {
            // Short-circuit order: sending is attempted only when the count is above zero, and a
            // count of zero goes straight to logout.
            if ((await _managementReportInstances.GetPendingReportsCountAsync() > 0) &&
                (!await _managementReportInstances.TrySendPendingReportsAsync()))
            {
                throw LogoutException.TryingSendingReports();
            }

            await _logoutService.DoLogoutAsync();
        }
    }
}
