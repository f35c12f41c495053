/*
 * Keeps the user's notifications in step between a local repository and the employee API, fetching
 * pages when online and falling back to stored data or the device badge count when offline.
 * Read-status changes are saved locally first; when they cannot reach the API, whether offline or
 * on a failed call, the items are flagged PendingToSend, and UpdateAsync later sends the flagged
 * items and clears the flags. Subscription calls register, remove or replace the Firebase token
 * for the user's email, logging and swallowing any error. GetEmailAsync supplies the email to
 * several requests and yields an empty string when the user cannot be read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.Api.Entities.Enum;
using Gardaria.Employee.Api.Entities.Request;
using Gardaria.Employee.Api.Entities.Request.Notifications;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Converter.IDtoConverter;
using Gardaria.Employee.DL.IRepository;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Services.IServices;
using Xamarin.Essentials;
using MvvmCross.Logging;
using Gardaria.Employee.Entities.DataModel.Users;

namespace Gardaria.Employee.BL.Management
{
    public class ManagementNotification : ManagementEmployeeBase, IManagementNotification, IBackgroundUpdateService
    {
        private readonly INotificationRepository _notificationRepository;
        private readonly INotificationConverter _notificationConverter;
        private readonly INotificationsService _notificationsService;
        private readonly IManagementToken _managementToken;

        /// <summary>
        /// Read from the notifications service on each access rather than stored.
        /// </summary>
        public string FirebaseToken => _notificationsService.GetFirebaseToken();

        public ManagementNotification(
            INotificationRepository notificationRepository,
            INotificationConverter notificationConverter,
            INotificationsService notificationsService,
            IManagementToken managementToken)
        {
            _notificationRepository = notificationRepository;
            _notificationConverter = notificationConverter;
            _notificationsService = notificationsService;
            _managementToken = managementToken;
        }

        public async Task ChangeNotificationStatusAsync(List<NotificationItem> items)
        {
            // The read time is stamped before the connectivity check, so items sent later by
            // UpdateAsync carry the time the user read them, not the time they were sent.
            items.ForEach(x => x.ReadDateTime = DateTime.UtcNow);

            if (!ConnectionService.IsConnected())
            {
                items.ForEach(x => x.PendingToSend = true);
                await _notificationRepository.Update(items);
                return;
            }

            // Online, the items are saved before sending; if the send fails,
            // SendNotificationStatusAsync flags and saves them again for a later retry.
            await _notificationRepository.Update(items);
            await SendNotificationStatusAsync(items);
        }

        public async Task<List<NotificationItem>> GetAsync(int notifyIndex, int peopleIndex, int amount)
        {
            // Offline, every stored notification is returned, ignoring the indexes and amount.
            return ConnectionService.IsConnected() ? await InternalResetAsync(notifyIndex,peopleIndex, amount) : await _notificationRepository.GetAll();
        }

        private async Task<List<NotificationItem>> InternalResetAsync(int notifyIndex, int peopleIndex, int amount)
        {
            try
            {
                var request = new NotificationPaginatorRequest { Email = await GetEmailAsync(), NotifyIndex = notifyIndex, PeopleIndex = peopleIndex, Amount = amount };
                var responseAPI = await ApiCaller.ExecuteAsync(async (token) => await _employeeApiHandler.GetMessagesAsync(token, request));
                List<NotificationItem> notifications = _notificationConverter.Map(responseAPI.ToList());

                // Both indexes at zero mean the first page, which replaces the stored set through
                // Reset; for example notifyIndex 20 with peopleIndex 0 merges the page through
                // InsertOrUpdate instead.
                if (notifyIndex == 0 && peopleIndex == 0)
                    await _notificationRepository.Reset(notifications);
                else
                    await _notificationRepository.InsertOrUpdate(notifications);

                return notifications;
            }
            catch (Exception ex)
            {
                Log.Error(() => ex.Message + ex.StackTrace);
                // The error is logged and rethrown with its original stack, so an online GetAsync
                // fails instead of falling back to stored data.
                throw;
            }
        }

        public async Task SubscribeAsync()
        {
            try
            {
                EmployeeUser user = await GetUserAsync();
                var subscribeRequestModel = new SubscribeRequestModel { Email = user.GetEmail(), Token = FirebaseToken };
                await ApiCaller.ExecuteAsync(async (token) =>
                {
                    await _employeeApiHandler.SubscribeAsync(token, subscribeRequestModel);
                });
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so a failed subscription is silent to the
                // caller.
                Log.Error(ex.Message.ToString);
            }
        }

        public async Task UnSubscribeAsync()
        {
            try
            {
                EmployeeUser user = await GetUserAsync();
                var unSubscribeRequest = new SubscribeRequestModel { Email = user.GetEmail(), Token = FirebaseToken };
                await ApiCaller.ExecuteAsync(async (s) =>
                {
                    await _employeeApiHandler.UnSubscribeAsync(s, unSubscribeRequest);
                });
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message.ToString);
            }
        }

        public async Task RefreshFcmTokenAsync(string fcmToken)
        {
            try
            {
                EmployeeUser user = await GetUserAsync();

                // The refresh is sent only when the IsAuthenticated preference is true, the
                // current token is not empty and the user has an email; the current token goes as
                // OldToken and the fcmToken argument as NewToken.
                if (Preferences.Get("IsAuthenticated", false) && FirebaseToken != string.Empty && !string.IsNullOrEmpty(user.GetEmail()))
                {
                    var refreshFcmTokenRequestModel =
                        new RefreshFCMTokenRequestModel { Email = user.GetEmail(), OldToken = FirebaseToken, NewToken = fcmToken };

                    await ApiCaller.ExecuteAsync(async (token) =>
                    {
                        await _employeeApiHandler.RefreshFCMTokenAsync(token, refreshFcmTokenRequestModel);
                    });
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex.StackTrace.ToString);
            }
        }

        public async Task<int> GetPendingNotificationsCountAsync()
        {
            // Offline, the count comes from the device badge; online with no readable email the
            // result is 0 and no API call is made.
            if (!ConnectionService.IsConnected())
                return await _notificationsService.GetNotificationsBadge();

            string email = await GetEmailAsync();
            if (!string.IsNullOrEmpty(email))
                return await ApiCaller.ExecuteAsync(async (token) => await _employeeApiHandler.GetPendingNotificationsCountAsync(token, email));

            return 0;
        }

        private async Task<string> GetEmailAsync()
        {
            // Failures reading the user are logged and turned into an empty string, which
            // GetPendingNotificationsCountAsync treats as no user.
            string email = string.Empty;

            try
            {
                email = (await GetUserAsync()).GetEmail();
            }
            catch (Exception ex)
            {
                Log.Error(ex.StackTrace.ToString);
            }

            return email;
        }

        public async Task UpdateAsync()
        {
            if (!ConnectionService.IsConnected()) return;

            // The whole list is loaded because it is saved back in full below; the pending subset
            // holds the same item objects, so flag changes on them show up in that save.
            List<NotificationItem> notifications = await _notificationRepository.GetAll();
            List<NotificationItem> pendingToSentNotifications = notifications.Where(notification => notification.PendingToSend).ToList();

            if (!pendingToSentNotifications.Any()) return;

            // The flags are cleared before the send, so a failed send flags the subset again and
            // the full list is saved with them still pending, to be retried on the next update.
            foreach (NotificationItem notification in pendingToSentNotifications)
            {
                notification.PendingToSend = false;
            }

            await SendNotificationStatusAsync(pendingToSentNotifications);

            await _notificationRepository.Update(notifications);
        }

        /// <summary>
        /// The request is built outside the try, so only a failed API call flags items again; an
        /// error while building it, such as an Id that Convert.ToInt64 cannot convert, reaches the
        /// caller.
        /// </summary>
        private async Task SendNotificationStatusAsync(List<NotificationItem> notificationItems)
        {
            var requestModel = new NotificationStatusRequestModel
            {
                Email = await GetEmailAsync(),
                Notifications = notificationItems.Select(x =>
                  new NotificationInfo
                  {
                      Id = Convert.ToInt64(x.Id),
                      Owner = x.Owner,
                      Status = (NotificationStatus)x.Status,
                      ReadDateTime = x.ReadDateTime
                  }).ToList()
            };

            try
            {
                await ApiCaller.ExecuteAsync(async (token) => await _employeeApiHandler.ChangeNotificationStatusAsync(token, requestModel));
            }
            catch
            {
                // The exception is not rethrown, so callers finish normally and rely on the
                // PendingToSend flag for the retry in UpdateAsync.
                notificationItems.ForEach(x => x.PendingToSend = true);
                await _notificationRepository.Update(notificationItems);
            }
        }
    }
}
