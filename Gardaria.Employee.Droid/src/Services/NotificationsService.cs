/*
 * Wraps Firebase topic subscription and token lookup, and posts local notifications on the urgent
 * channel. Every Android call goes through Platform.CurrentActivity, so an activity must be
 * current when these methods run. Create builds a tap intent to the main activity and adds
 * deep-link extras when a link is given. It then takes the badge count from the active
 * notifications on the UI thread and posts the notification. A static counter gives every pending
 * intent its own request code.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.Net;
using Android.OS;
using Android.Util;
using AndroidX.Core.App;
using Firebase.Iid;
using Firebase.Messaging;
using MvvmCross.Core;
using MvvmCross.Platforms.Android.Core;
using Gardaria.Employee.Droid.Utils;
using Gardaria.Employee.Entities.Enums;
using Gardaria.Employee.Services.IServices;
using Xamarin.Essentials;

namespace Gardaria.Employee.Droid.Services
{
    public class NotificationsService : INotificationsService
    {
        #region vars
        /// <summary>
        /// Same channel id as FirebaseNotificationService, so both post to one channel.
        /// </summary>
        private const string UrgentChannel = "com.gardaria.people.urgent";

        /// <summary>
        /// Extra keys under which Create stores owner, type and deep-link data for the activity to
        /// read.
        /// </summary>
        private const string _owner = "Owner";
        private const string _notificationType = "Notification_type";
        private const string _deeplink = "Deep_Link";
        private const string _deeplinkQueryStringData = "Deep_Link_QueryString_Data";

        /// <summary>
        /// Seeded with the tick count and raised atomically for each notification, so pending
        /// intents get distinct request codes and UpdateCurrent cannot overwrite another
        /// notification's extras.
        /// </summary>
        private static int _pendingIntentRequestCode = System.Environment.TickCount;
        #endregion

        #region Standard notification handling
        public void SubscribeToTopic(string topic)
        {
            // Null or empty topics are ignored.
            if (!string.IsNullOrEmpty(topic))
            {
                FirebaseMessaging.Instance.SubscribeToTopic(topic);

                LogInformation(nameof(SubscribeToTopic), topic);
            }
        }

        public void UnsubscribeFromTopic(string topic)
        {
            if (!string.IsNullOrEmpty(topic))
            {
                FirebaseMessaging.Instance.UnsubscribeFromTopic(topic);

                LogInformation(nameof(UnsubscribeFromTopic), topic);
            }
        }

        public string GetFirebaseToken()
        {
            var token = FirebaseInstanceId.Instance.Token;

            LogInformation(nameof(GetFirebaseToken), token);

            return token;
        }

        public void ClearNotificationsBadge()
        {
            var context = Platform.CurrentActivity.ApplicationContext;
            if (context.GetSystemService(Context.NotificationService) is NotificationManager notificationManager)
            {
                // Removes every notification this app has posted.
                notificationManager.CancelAll();
            }
        }

        public async Task<int> GetNotificationsBadge()
        {
            var source = new TaskCompletionSource<int>();
            // Active notifications are read on the UI thread, and the completion source hands the
            // count back to the awaiting caller.
            Platform.CurrentActivity.RunOnUiThread(() =>
            {
                var context = Platform.CurrentActivity.ApplicationContext;
                var notificationManager = context.GetSystemService(Context.NotificationService) as NotificationManager;
                // Counts the notifications now showing, so three visible gives 3.
                source.TrySetResult(notificationManager.GetActiveNotifications().Length);
            });

            return await source.Task;
        }

        public void SetNotificationsBadge(int number)
        {
            var context = Platform.CurrentActivity.ApplicationContext;
            // Only stores the number under total-messages in private preferences.
            var prefs = context.GetSharedPreferences("preferences_name", FileCreationMode.Private);
            var prefEditor = prefs.Edit();
            prefEditor.PutInt("total-messages", number);
            prefEditor.Apply();
        }

        /// <summary>
        /// This method create the notification
        /// </summary>
        public async void Create(string title, string description,
            Owner owner = Owner.None,
            NotificationType notificationType = NotificationType.None,
            string deepLink = null,
            string deepLinkQueryStringData = null)
        {
            // Android O requires a Notification Channel.
            var IsEqualsOrGreaterThanAndroidOreo = Build.VERSION.SdkInt >= BuildVersionCodes.O;

            // Oreo and later need a channel before posting; older versions take the manager
            // straight from the activity.
            var notificationManager = IsEqualsOrGreaterThanAndroidOreo ? CreateNotificationChannel() : NotificationManager.FromContext(Platform.CurrentActivity);
            var defaultSoundUri = RingtoneManager.GetDefaultUri(RingtoneType.Notification);

            var intent = new Intent(Platform.CurrentActivity, typeof(MvxFormsApplicationActivity));
            intent.SetAction("FCM_DATA");
            intent.AddFlags(ActivityFlags.SingleTop);

            // Deep-link extras are added only when a link is given. The type is sent as its
            // integer value in text, so enum value 3 becomes "3".
            if (!string.IsNullOrEmpty(deepLink))
            {
                var bundle = Utils.Utils.BuildBundle(new Dictionary<string, object>()
                {
                    [_owner] = owner.ToString(),
                    [_notificationType] = ((int)notificationType).ToString(),
                    [_deeplink] = deepLink,
                    [_deeplinkQueryStringData] = deepLinkQueryStringData
                });

                intent.PutExtras(bundle);
            }

            // Interlocked keeps concurrent Create calls from getting the same code.
            var requestCode = System.Threading.Interlocked.Increment(ref _pendingIntentRequestCode);
            var resultPendingIntent = PendingIntent.GetActivity(Platform.CurrentActivity, requestCode, intent, PendingIntentFlags.UpdateCurrent);

            // Counts the notifications already showing, so the number leaves out the one being
            // posted.
            var notificationBadge = await GetNotificationsBadge();

            // The description goes into BigTextStyle, so long text can expand; no separate content
            // text is set.
            var notificationBuilder = new NotificationCompat.Builder(Platform.CurrentActivity, UrgentChannel)
                .SetSmallIcon(Resource.Drawable.ic_stat_gardaria_navbrand)
                .SetAutoCancel(false)
                .SetPriority(NotificationCompat.PriorityMax)
                .SetColor(Color.Rgb(255, 204, 0))
                .SetContentTitle(title)
                .SetSound(defaultSoundUri)
                .SetNumber(notificationBadge)
                .SetContentIntent(resultPendingIntent)
                .SetStyle(new NotificationCompat.BigTextStyle().BigText(description));

            if (IsEqualsOrGreaterThanAndroidOreo)
            {
                notificationBuilder.SetChannelId(UrgentChannel);
            }

            var notificationResult = notificationBuilder.Build();

            // The id is the current millisecond, 0 to 999, and an equal id replaces the
            // notification already shown under it.
            notificationManager.Notify(DateTime.UtcNow.Millisecond, notificationResult);
        }

        /// <summary>
        /// Method used to create notification channel (android O)
        /// </summary>
        private NotificationManager CreateNotificationChannel()
        {
            // Re-creating a channel with an existing id does not add another one, so Create can
            // call this every time.
            var NotificationChannelName = Platform.CurrentActivity.GetString(Resource.String.default_notification_channel_name);
#pragma warning disable CA1416 // Validar la compatibilidad de la plataforma
            var importance = NotificationImportance.High;
#pragma warning restore CA1416 // Validar la compatibilidad de la plataforma

#pragma warning disable CA1416 // Validar la compatibilidad de la plataforma
            var channel = new NotificationChannel(UrgentChannel, NotificationChannelName, importance)
            {
                LightColor = (int)Color.Yellow,
                LockscreenVisibility = NotificationVisibility.Public
            };
#pragma warning restore CA1416 // Validar la compatibilidad de la plataforma
            channel.EnableVibration(true);

            var notificationManager = (NotificationManager)Platform.CurrentActivity.GetSystemService(Context.NotificationService);
#pragma warning disable CA1416 // Validar la compatibilidad de la plataforma
            notificationManager.CreateNotificationChannel(channel);
#pragma warning restore CA1416 // Validar la compatibilidad de la plataforma

            return notificationManager;
        }
        #endregion

        #region private
        private void LogInformation(string methodName, object information)
        {
        }
        #endregion
    }
}
