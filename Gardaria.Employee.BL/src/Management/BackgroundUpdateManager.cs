/*
 * Runs a background refresh over every type in the core and staff assemblies that implements
 * IBackgroundUpdateService, plus the notify assembly's types when the stored user is crew. Each
 * found class is turned into its service by resolving, from the MvvmCross container, the interface
 * named "I" followed by the class name, and then awaiting its UpdateAsync one after another. A
 * static semaphore lets only one Update run at a time across all instances. Any exception ends the
 * pass and is logged rather than rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.BL.Management.Base;
using Gardaria.Employee.Entities.DataModel.Users;
using Gardaria.Employee.Services.IServices;

namespace Gardaria.Employee.BL.Management
{
	public class BackgroundUpdateManager : AssemblyResolver, IBackgroundUpdateManager
	{
		private readonly IManagementUser _userManagement;
		private readonly ILoggerService _log;
		/// <summary>
		/// Static with a count of one, so concurrent Update calls from any instance queue here and
		/// run one after another.
		/// </summary>
		private static readonly SemaphoreSlim TokenSemaphoreSlim = new SemaphoreSlim(1, 1);

		public BackgroundUpdateManager()
		{
			_log = Mvx.IoCProvider.Resolve<ILoggerService>();
			_userManagement = Mvx.IoCProvider.Resolve<IManagementUser>();
		}

		public async Task Update()
		{
			await TokenSemaphoreSlim.WaitAsync();
			try
			{
				var managementsToRefresh = new List<Type>();

				managementsToRefresh.AddRange(GetTypes(AssemblyCore));
				managementsToRefresh.AddRange(GetTypes(AssemblyStaff));

				// No stored user means there is nothing to refresh, so the method returns before
				// resolving any service.
				var lstUsers = await _userManagement.GetAll();
				var user = lstUsers?.FirstOrDefault();

				if (user is null)
				{
					return;
				}

				if (user.IsCrew)
				{
					managementsToRefresh.AddRange(GetTypes(AssemblyNotify));
				}

				if (!managementsToRefresh.Any())
				{
					return;
				}

				foreach (var management in managementsToRefresh)
				{
					// The interface is looked up by name: a class called Foo is resolved through
					// its interface IFoo.
					var managementInterface = management.GetInterface("I" + management.Name);

					var manager = (IBackgroundUpdateService)Mvx.IoCProvider.Resolve(managementInterface);

					// Services are awaited in list order, core types first, then staff, then
					// notify; a throw skips all later ones.
					await manager.UpdateAsync();
				}
			}
			catch (Exception ex)
			{
				await _log.SaveException(ex);
			}
			finally
			{
				// Released in finally so an early return or a failure never leaves the semaphore
				// held.
				TokenSemaphoreSlim.Release();
			}
		}

		public override List<Type> GetTypes(Assembly assembly)
		{
			// Keeps non-interface types assignable to IBackgroundUpdateService, so a class that is
			// not registered under its "I"-prefixed interface will make Update fail.
			return assembly.GetTypes()
				.Where(type => typeof(IBackgroundUpdateService).IsAssignableFrom(type) && !type.IsInterface)
				.ToList();
		}	
	}
}
