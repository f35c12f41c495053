/*
 * Abstract base for staff management classes. At construction it resolves, from the MvvmCross IoC
 * container, the logger, the generic API caller, and one API handler each for expenses, travels,
 * holidays, Zed and uniformity. Subclasses use these protected fields directly and can wrap work
 * in TryRun, which logs any exception through the logger service.
 */
using System;
using System.Threading.Tasks;
using MvvmCross;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.BL.Management;
using Gardaria.Employee.Staff.Expenses.Api.Contracts;
using Gardaria.Employee.Staff.Holidays.Api.Contracts;
using Gardaria.Employee.Staff.Travels.Api.Contracts;
using Gardaria.Employee.Staff.Zed.Api.Contracts;
using Gardaria.Employee.Staff.Uniformity.Api.Contracts;
using Gardaria.Employee.Services.IServices;

namespace Gardaria.Employee.Staff.BL.Management
{
    public abstract class ManagementStaffBase : ManagementBase
    {
        protected readonly ILoggerService _loggerService;
        protected readonly IExpensesApiHandler _apiExpense;
        protected readonly ITravelsApiHandler _apiTravels;
        protected readonly IHolidaysApiHandler _apiHolidays;
        protected readonly IZedApiHandler _apiZed;
        protected readonly IUniformityApiHandler _apiUniformity;
        protected readonly IApiCaller _apiCaller;

        /// <summary>
        /// Each dependency is resolved once here, so every type must be registered before any
        /// subclass is constructed.
        /// </summary>
        protected ManagementStaffBase()
        {
            _loggerService = Mvx.IoCProvider.Resolve<ILoggerService>();
            _apiExpense = Mvx.IoCProvider.Resolve<IExpensesApiHandler>();
            _apiTravels = Mvx.IoCProvider.Resolve<ITravelsApiHandler>();
            _apiHolidays = Mvx.IoCProvider.Resolve<IHolidaysApiHandler>();
            _apiZed = Mvx.IoCProvider.Resolve<IZedApiHandler>();
            _apiCaller = Mvx.IoCProvider.Resolve<IApiCaller>();
            _apiUniformity = Mvx.IoCProvider.Resolve<IUniformityApiHandler>();
        }

        /// <summary>
        /// Runs body, on the thread pool when newThread is true, and logs any exception with
        /// SaveException. It then returns normally, so callers cannot see that body failed.
        /// </summary>
        protected async Task TryRun(Func<Task> body, bool newThread = false)
        {
            try
            {
                if (newThread)
                {
                    await Task.Run(body);
                }
                else
                {
                    await body();
                }
            }
            catch (Exception e)
            {
                await _loggerService.SaveException(e, null);
            }
        }

        /// <summary>
        /// Unlike the non-generic version, this one logs and then rethrows with throw;, which keeps
        /// the original stack trace, because there is no result to return on failure. If
        /// SaveException itself throws, that exception replaces the original one.
        /// </summary>
        protected async Task<T> TryRun<T>(Func<Task<T>> body, bool newThread = false)
        {
            try
            {
                if (newThread)
                {
                    return await Task.Run(body);
                }
                return await body();
            }
            catch (Exception e)
            {

                await _loggerService.SaveException(e, null);
                throw;
            }
        }
    }
}
