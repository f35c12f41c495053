/*
 * Handles sign-in and sign-out for the employee. Login drops the stored token, fetches a new one
 * for the mail, loads the user from the API and subscribes to the user's notification topics.
 * Sign-out reverses the subscriptions and logs a logout event. The IsSubscribed and
 * IsAuthenticated preferences track whether the people-notification subscription and the session
 * are active.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Api.Contracts;
using Gardaria.Employee.Api.Entities.Request;
using Gardaria.Employee.Services.IServices;
using Xamarin.Essentials;
using WelsaLin.CrossCutting.ComponentModel;
using Gardaria.Employee.Entities.DataModel.Users;

namespace Gardaria.Employee.BL.Management
{
	public class ManagementLogin : ManagementEmployeeBase, IManagementLogin
	{
		private readonly IManagementUser _managementUser;
		private readonly IManagementToken _managementToken;
		private readonly IManagementNotification _notificationManagement;
		private readonly INotificationsService _notificationService;

		public ManagementLogin()
		{
			_managementUser = Mvx.IoCProvider.Resolve<IManagementUser>();
			_managementToken = Mvx.IoCProvider.Resolve<IManagementToken>();
			_notificationManagement = Mvx.IoCProvider.Resolve<IManagementNotification>();
			_notificationService = Mvx.IoCProvider.Resolve<INotificationsService>();
		}

		public async Task<OperationResult<bool>> CloseSessionAsync()
		{
			try
			{
				var user = await GetUserAsync();

				if (user is null)
				{
					// With no stored user there is nothing to sign out of, so the result succeeds
					// with false instead of an error.
					return OperationResult<bool>.Success(false);
				}

				TryPeopleNotificationsUnsubscribe();
				// The email topic is the part before '@', so "user1@host" unsubscribes from
				// "user1".
				_notificationService.UnsubscribeFromTopic(user.GetEmail()?.Split('@').FirstOrDefault());
				System.Console.WriteLine("call success _notificationService.UnsubscribeFromTopic(emailTopic); ");
				if (user.Topics != null)
				{
					foreach (var topic in user.Topics)
					{
						_notificationService.UnsubscribeFromTopic(topic);
						System.Console.WriteLine("call success _notificationService.UnsubscribeFromTopic(topic); ");
					}
				}

				BaseTrackUserActivityService.TrackEvent("logout", "Username",
					BaseTrackUserActivityService.EncodeSensitiveData(user.GetEmail()));

				return OperationResult<bool>.Success(true);
			}
			catch (Exception e)
			{
				// Failures are logged and returned as an error result rather than thrown.
				await ProcessException(e);
				return OperationResult<bool>.Error(e);
			}
		}

		public async Task<OperationResult<EmployeeUser>> LoginAsync(string mail)
		{
			// The old token is removed first so GetTokenAsync cannot hand back the previous
			// session's token.
			await _managementToken.RemoveCurrentTokenAsync();
			var token = await _managementToken.GetTokenAsync(mail);
			if (string.IsNullOrEmpty(token))
			{
				// An empty token is reported as success carrying NullEmployeeUser, so callers must
				// check the user, not only IsSuccess.
				return OperationResult<EmployeeUser>.Success(EmployeeUser.NullEmployeeUser);
			}

			var loginResult = await _managementUser.GetFromApiAsync();
			if (!loginResult.IsSuccess)
			{
				return loginResult;
			}

			foreach (var topic in loginResult.Data.Topics)
			{
				_notificationService.SubscribeToTopic(topic);
			}

			return loginResult;
		}

		public void TryPeopleNotificationsSubscribe()
		{
			TryWithPolicy(async () =>
			{
				// The flag keeps repeated calls from subscribing again; it is set only after
				// SubscribeAsync completes, so a failed attempt leaves it false and a retry tries
				// again.
				if (Preferences.Get("IsSubscribed", false) == false)
				{
					await _notificationManagement.SubscribeAsync();

					Preferences.Set("IsSubscribed", true);
				}
			});
		}

		public void TryPeopleNotificationsUnsubscribe()
		{
			TryWithPolicy(async () =>
			{
				await _notificationManagement.UnSubscribeAsync();
				// Both flags are cleared only after the server unsubscribe succeeds.
				Preferences.Set("IsAuthenticated", false);
				Preferences.Set("IsSubscribed", false);
			});
		}
	}
}
