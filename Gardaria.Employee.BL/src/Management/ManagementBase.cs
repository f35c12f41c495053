/*
 * Base for the management classes: its constructor resolves the logger, connectivity, API,
 * configuration, analytics and user-repository services from the MvvmCross container. Subclasses
 * use it to persist the signed-in user's flags in Xamarin.Essentials Preferences, to send user
 * properties to analytics and to log exceptions. TryWithPolicy wraps a task in a Polly retry that
 * backs off exponentially.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Polly;
using MvvmCross;
using MvvmCross.Logging;
using System.Collections.Generic;
using Gardaria.Employee.Api.Contracts;
using Gardaria.Employee.DL.IRepository;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Entities.DataModel.Users;

namespace Gardaria.Employee.BL.Management
{
	public abstract class ManagementBase
    {
		protected readonly IMvxLog Log;
		protected readonly IUserRepository UserRepository;
		protected readonly IConnectionService ConnectionService;
		protected readonly IEmployeeApiHandler EmployeeApiHandler;
		protected readonly IConfigurationService ConfigurationService;
		protected readonly IBaseFirebaseAnalyticsService BaseTrackUserActivityService;
		/// <summary>
		/// Set only by SaveInLocalSettings; the same value is written to the "Username" preference.
		/// </summary>
		protected string Username;
		/// <summary>
		/// Filled lazily by ProcessException, so it can stay null until the first exception is
		/// processed.
		/// </summary>
		protected ILoggerService Logger;

		protected ManagementBase()
		{
			Log = Mvx.IoCProvider.Resolve<IMvxLog>();
			ConnectionService = Mvx.IoCProvider.Resolve<IConnectionService>();
			EmployeeApiHandler = Mvx.IoCProvider.Resolve<IEmployeeApiHandler>();
			BaseTrackUserActivityService = Mvx.IoCProvider.Resolve<IBaseFirebaseAnalyticsService>();
			UserRepository = Mvx.IoCProvider.Resolve<IUserRepository>();
			ConfigurationService = Mvx.IoCProvider.Resolve<IConfigurationService>();
		}

		protected void SaveInLocalSettings(string username)
		{
			Username = username;
			Preferences.Set("Username", Username);
		}

		protected void SaveInLocalSettings(EmployeeUser user)
		{
			// Prefers the staff user id and falls back to the email when there is no staff data or
			// the id is null.
			Username = user.StaffData?.UserId ?? user.GetEmail();
			Preferences.Set("Username", Username);
			Preferences.Set("LastSyncUtc", user.LastSyncUtcDateTime);
			Preferences.Set("IsCrew", user.IsCrew);
			// Without staff data the boolean flags are stored as false and the standby counts as
			// 0.
			Preferences.Set("IsAcuerdosZedEnabled", user.StaffData?.IsAcuerdosZedEnabled == true);
			Preferences.Set("IsAuthenticated", true);
			Preferences.Set("IsPiloto", user.StaffData?.IsPiloto == true);
			Preferences.Set("AvailableStandBy", user.StaffData?.AvailableStandBy ?? 0);
			Preferences.Set("AvailableStandByPositive", user.StaffData?.AvailableStandByPositive ?? 0);
			Preferences.Set("AvailableStandByGuest", user.StaffData?.AvailableStandByGuest ?? 0);
		}

		/// <summary>
		/// Every failure is swallowed, so a missing CrewData or a null property never breaks the
		/// caller.
		/// </summary>
		protected void TrackUserProperties(EmployeeUser user)
		{
			try
			{
				var properties = new Dictionary<string, string>
				{
					{ "Username", BaseTrackUserActivityService.EncodeSensitiveData(user.GetEmail()) },
					{ "IsCrew", user.IsCrew.ToString() }
				};
				if (user.IsCrew)
				{
					properties.Add("Base", user.CrewData.Base);
					properties.Add("Rank", user.CrewData.Rank);
				}

				if (user.StaffData != null)
				{
					properties.Add("Area", user.StaffData.Area);
					properties.Add("Category", user.StaffData.Categoria);
					properties.Add("Department", user.StaffData.Departamento);
					properties.Add("EmployeeJob", user.StaffData.EmployeeJob);
					properties.Add("Profile", user.StaffData.Perfil);
				}

				BaseTrackUserActivityService.RegisterUserPropertiesEvent(properties);
			}
			catch (Exception)
			{
				// We do not throw any exception from this method.
			}
		}

		public async Task<EmployeeUser> GetUserAsync()
		{
			return await UserRepository.GetCurrentUserAsync();
		}

		protected async Task ProcessException(Exception e)
		{
			// Resolves the logger only once; if none is registered the exception is dropped
			// without notice.
			if (Logger is null && Mvx.IoCProvider.TryResolve<ILoggerService>(out var logger))
			{
				Logger = logger;
			}

			if (Logger is not null)
				await Logger.SaveException(e);
		}

		protected void TryWithPolicy(Func<Task> body, int attempt = 10)
		{
			try
			{
				if (ConnectionService.IsConnected())
				{
					// When online, at most `attempt` retries, each waiting 2^n seconds: with the
					// default 10 that is 2, 4, 8 up to 1024 seconds.
					Policy
						.Handle<Exception>()
						.WaitAndRetryAsync(attempt, retryAttempt => TimeSpan.FromSeconds(Math.Pow(2, retryAttempt)))
						.ExecuteAsync(body);
				}
				else
				{
					// When offline, retries never stop, and the wait is capped at 2^attempt
					// seconds, 1024 with the default.
					Policy
						.Handle<Exception>()
						.WaitAndRetryForeverAsync(retryAttempt => TimeSpan.FromSeconds(Math.Pow(2, Math.Min(retryAttempt, attempt))))
						.ExecuteAsync(body);
				}
			}
			catch (Exception e)
			{
				Logger?.SaveException(e);
				throw;
			}
		}
	}
}
