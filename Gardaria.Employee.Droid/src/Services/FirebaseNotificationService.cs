/*
 * Receives Firebase Cloud Messaging events, turns data messages into notifications on the urgent
 * channel and keeps the app's notification list in step. OnCreate boots MvvmCross so the container
 * can resolve the logger and messaging services before any message arrives. Each message is
 * handled on a thread-pool task. Silent messages go to SilentPushNotifierService and show nothing.
 * Other messages build a notification whose tap intent carries every data entry, then the
 * notification list is fetched again and a change is broadcast through the messaging center.
 * OnNewToken forwards a new token to the notification management service.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.Net;
using Android.OS;
using Android.Util;
using AndroidX.Core.App;
using Firebase.Messaging;
using MvvmCross;
using MvvmCross.Core;
using MvvmCross.Logging;
using MvvmCross.Platforms.Android.Core;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Forms.Pages;
using Gardaria.Employee.MVVM.Helpers;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.StartUp.Services;

namespace Gardaria.Employee.Droid.Services
{
    /// <summary>
    /// Registered for the MESSAGING_EVENT action, so Firebase routes messages and token changes to
    /// this service.
    /// </summary>
    [Service]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class FirebaseNotificationService : FirebaseMessagingService
    {
        #region vars
        // Same channel id as NotificationsService, so both post to one channel.
        private const string UrgentChannel = "com.gardaria.people.urgent";
        ILoggerService _loggerService;
        IMessagingCenterService _messaging;
        #endregion

        public override void OnCreate()
        {
            // The service can start without the app's activity having run, so the MvvmCross setup
            // is created and initialized here before Resolve is used.
            var mvxSetup = MvxAndroidSetupSingleton.EnsureSingletonAvailable(ApplicationContext);
            mvxSetup.EnsureInitialized();

            _loggerService = Mvx.IoCProvider.Resolve<ILoggerService>();
            _messaging = Mvx.IoCProvider.Resolve<IMessagingCenterService>();

            base.OnCreate();
        }

        /// <summary>
        /// The Firebase service received a message.
        /// </summary>
        public override void OnMessageReceived(RemoteMessage message)
        {
            // Work moves off the calling thread, and the task is not awaited.
            System.Threading.Tasks.Task.Run(() =>
            {
                SendNotification(message);
            });
        }

        /// <summary>
        /// This method create the notification
        /// </summary>
        private void SendNotification(RemoteMessage message)
        {
            // Check if silent notification
            if (message.Data.ContainsKey("isSilent"))
            {
                // Any message that has the isSilent key returns below, even when its value is
                // false. Boolean.Parse accepts only true or false, ignoring case, and throws on
                // anything else.
                var isSilent = Boolean.Parse(message.Data["isSilent"]);

                if (isSilent)
                {
                    var isSilentNotification = bool.Parse(isSilent.ToString());

                    if (isSilentNotification && Mvx.IoCProvider.TryResolve(out SilentPushNotifierService silentPushNotifierService))
                    {
                        silentPushNotifierService.NotifySilentPush(new(message.Data));
                    }
                }

                return;
            }

            var isEqualsOrGreaterThanAndroidOreo = Build.VERSION.SdkInt >= BuildVersionCodes.O;
            // On Oreo and later, CreateNotificationChannel registers the channel and returns the
            // manager.
            var notificationManager = isEqualsOrGreaterThanAndroidOreo ? CreateNotificationChannel() : NotificationManager.FromContext(this);
            var defaultSoundUri = RingtoneManager.GetDefaultUri(RingtoneType.Notification);

            // For data-only messages this is null; it is read only when the Title or Body key is
            // missing.
            var notification = message.GetNotification();
            var intent = new Intent(this, typeof(MvxFormsApplicationActivity));
            intent.SetAction("FCM_DATA");
            intent.AddFlags(ActivityFlags.SingleTop);

            // Every data pair becomes an intent extra, so the activity can read it after a tap.
            foreach (string key in message.Data.Keys)
            {
                intent.PutExtra(key, message.Data[key]);
            }

            string title = message.Data.ContainsKey("Title") ? message.Data["Title"] : notification.Title;
            string body = message.Data.ContainsKey("Body") ? message.Data["Body"] : notification.Body;
            // A missing Badge gives 0, and a value that is not an integer makes Convert throw.
            int badgeCounter = message.Data.ContainsKey("Badge") ? Convert.ToInt32(message.Data["Badge"]) : 0;

            // The truncated tick count serves as the request code, so pending intents differ and
            // UpdateCurrent does not replace the extras of an earlier notification's intent.
            var resultPendingIntent = PendingIntent.GetActivity(this, unchecked((int)DateTime.UtcNow.Ticks), intent, PendingIntentFlags.UpdateCurrent);

            var notificationBuilder = new NotificationCompat.Builder(this, UrgentChannel)
                .SetSmallIcon(Resource.Drawable.ic_stat_gardaria_navbrand)
                .SetAutoCancel(false)
                .SetPriority(NotificationCompat.PriorityMax)
                .SetColor(Color.Rgb(255, 204, 0))
                .SetContentTitle(title)
                .SetContentText(body)
                .SetSound(defaultSoundUri)
                .SetNumber(badgeCounter)
                .SetContentIntent(resultPendingIntent);
            
            if (isEqualsOrGreaterThanAndroidOreo)
            {
                notificationBuilder.SetChannelId(UrgentChannel);
            }

            var notificationResult = notificationBuilder.Build();

            // The id is the current millisecond, 0 to 999, and a notification posted under an
            // equal id replaces the one shown under it.
            notificationManager.Notify(DateTime.UtcNow.Millisecond, notificationResult);

            // The list refresh runs only when the management service is registered.
            if (Mvx.IoCProvider.TryResolve(out IManagementNotification managementNotification))
            {
                UpdateNotifications(managementNotification);
            }
        }

        // Creating a channel with an existing id updates it rather than adding a new one, so this
        // can run for every message.
        private NotificationManager CreateNotificationChannel()
        {
            var name = GetString(Resource.String.default_notification_channel_name);
#pragma warning disable CA1416 // Validar la compatibilidad de la plataforma
            var importance = NotificationImportance.High;
#pragma warning restore CA1416 // Validar la compatibilidad de la plataforma

#pragma warning disable CA1416 // Validar la compatibilidad de la plataforma
            var channel = new NotificationChannel(UrgentChannel, name, importance)
            {
                LightColor = (int)Color.Yellow,
                LockscreenVisibility = NotificationVisibility.Public
            };
#pragma warning restore CA1416 // Validar la compatibilidad de la plataforma
            channel.EnableVibration(true);

            var notificationManager = (NotificationManager)GetSystemService(NotificationService);
#pragma warning disable CA1416 // Validar la compatibilidad de la plataforma
            notificationManager.CreateNotificationChannel(channel);
#pragma warning restore CA1416 // Validar la compatibilidad de la plataforma

            return notificationManager;
        }

        private void UpdateNotifications(IManagementNotification managementNotification)
        {
            _ = System.Threading.Tasks.Task.Run(async () =>
               {
                   try
                   {
                       // Fetches with the arguments 0, 0 and 20 before telling listeners the list
                       // changed.
                       await managementNotification.GetAsync(0, 0, 20);

                       _messaging.Send("NotificationsChange", "NotificationsChange");

                       // ActionLoadNotifications is sent only while NotificationsPage is in the
                       // navigation stack.
                       var isNotificationPageShowed = NavigationHelper.IsCurrentPageInNavigationStack(typeof(NotificationsPage));

                       if (isNotificationPageShowed)
                       {
                           _messaging.Send("ActionLoadNotifications", "ActionLoadNotifications");
                       }
                   }
                   catch (Exception ex)
                   {
                       // Resolves the logger again before saving the exception.
                       Mvx.IoCProvider.TryResolve(out _loggerService);
                       await _loggerService.SaveException(ex);
                   }
               })
                .ConfigureAwait(true);
        }

        public override void OnNewToken(string fcmToken)
        {
            // TryResolve leaves the variable null when nothing is registered, and the refresh is
            // then skipped.
            Mvx.IoCProvider.TryResolve(out IManagementNotification managementNotification);

            var logger = Mvx.IoCProvider.Resolve<IMvxLog>();

            logger.Log(MvxLogLevel.Trace, () => $"------ Begin Refresh Token Request ------");

            if (managementNotification != null)
            {
                // Started without being awaited, so OnNewToken returns before the refresh ends.
                _ = managementNotification.RefreshFcmTokenAsync(fcmToken);
            }

            logger.Log(MvxLogLevel.Trace, () => $"------ End Refresh Token Request ------");

            base.OnNewToken(fcmToken);
        }
    }
}
