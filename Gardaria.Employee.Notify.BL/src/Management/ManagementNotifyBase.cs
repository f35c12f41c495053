using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.BL.Management;
using Gardaria.Employee.Notify.Api.Contracts;
using Mvx = MvvmCross.Mvx;

namespace Gardaria.Employee.Notify.BL.Management
{
    /// <summary>
    /// This class resolves the api instance and the caller used to invoke it.
    /// </summary>
    public abstract class ManagementNotifyBase : ManagementBase
    {
        protected readonly INotifyApiHandler _apiNotify;
        protected readonly IApiCaller _apiCaller;

        #region Ctor

        /// <summary>
        /// Each subclass resolves the API handler and caller from the MvvmCross container, so both
        /// must be registered before any management instance is built.
        /// </summary>
        protected ManagementNotifyBase()
        {
            _apiNotify = Mvx.IoCProvider.Resolve<INotifyApiHandler>();
            _apiCaller = Mvx.IoCProvider.Resolve<IApiCaller>();
        }

        #endregion
    }
}
