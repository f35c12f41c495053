// Stand-in for the Android host (Mono.Android): notifications, pending intents and services. The
// notification manager keeps the posted notifications and channels (the host's status bar), for a
// host program to read.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;

namespace Android.App
{
    public enum NotificationImportance
    {
        None = 0,
        Min = 1,
        Low = 2,
        Default = 3,
        High = 4,
        Max = 5,
    }

    public enum NotificationVisibility
    {
        Secret = -1,
        Private = 0,
        Public = 1,
    }

    /// <summary>
    /// A posted notification's content.
    /// </summary>
    public class Notification : Java.Lang.Object
    {
        internal Notification()
        {
        }

        public string ChannelId { get; internal set; }

        public int SmallIcon { get; internal set; }

        public string Title { get; internal set; }

        public string Text { get; internal set; }

        public string BigText { get; internal set; }

        public int Color { get; internal set; }

        public int Number { get; internal set; }

        public int Priority { get; internal set; }

        public bool AutoCancel { get; internal set; }

        public Net.Uri Sound { get; internal set; }

        public PendingIntent ContentIntent { get; internal set; }
    }

    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
            Name = name;
            Importance = importance;
        }

        public string Id { get; }

        public string Name { get; }

        public NotificationImportance Importance { get; }

        public int LightColor { get; set; }

        public NotificationVisibility LockscreenVisibility { get; set; }

        public bool VibrationEnabled { get; private set; }

        public void EnableVibration(bool vibration) => VibrationEnabled = vibration;
    }

    /// <summary>
    /// The host's status bar: the notifications posted and not cancelled, by id.
    /// </summary>
    public class NotificationManager : Java.Lang.Object
    {
        private readonly Dictionary<int, Notification> _active = new Dictionary<int, Notification>();
        private readonly Dictionary<string, NotificationChannel> _channels = new Dictionary<string, NotificationChannel>();

        internal NotificationManager(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public static NotificationManager FromContext(Context context) => (NotificationManager)context.GetSystemService(Context.NotificationService);

        public IReadOnlyCollection<NotificationChannel> NotificationChannels
        {
            get
            {
                lock (_channels)
                {
                    return _channels.Values.ToArray();
                }
            }
        }

        public void CreateNotificationChannel(NotificationChannel channel)
        {
            lock (_channels)
            {
                _channels[channel.Id] = channel;
            }
        }

        /// <summary>
        /// Posts the notification, replacing the one with the same id.
        /// </summary>
        public void Notify(int id, Notification notification)
        {
            lock (_active)
            {
                _active[id] = notification;
            }
        }

        public void Cancel(int id)
        {
            lock (_active)
            {
                _active.Remove(id);
            }
        }

        public void CancelAll()
        {
            lock (_active)
            {
                _active.Clear();
            }
        }

        public global::Android.Service.Notification.StatusBarNotification[] GetActiveNotifications()
        {
            lock (_active)
            {
                return _active.Select(pair => new global::Android.Service.Notification.StatusBarNotification(pair.Key, pair.Value)).ToArray();
            }
        }
    }

    [Flags]
    public enum PendingIntentFlags
    {
        UpdateCurrent = 134217728,
        Immutable = 67108864,
    }

    /// <summary>
    /// An intent to start later on the app's behalf, as a tapped notification does.
    /// </summary>
    public sealed class PendingIntent : Java.Lang.Object
    {
        private PendingIntent(Context context, Intent intent)
        {
            Context = context;
            Intent = intent;
        }

        public Context Context { get; }

        public Intent Intent { get; }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(context, new Intent(intent));

        /// <summary>
        /// Starts the activity.
        /// </summary>
        public void Send() => Context.StartActivity(Intent);
    }

    /// <summary>
    /// A component that runs without a screen; it runs in the application's context.
    /// </summary>
    public abstract class Service : ContextWrapper
    {
        protected Service() : base(Application.Context)
        {
        }

        protected Service(IntPtr javaReference, JniHandleOwnership transfer) : base(Application.Context)
        {
        }

        /// <summary>
        /// True from OnCreate until OnDestroy.
        /// </summary>
        public bool IsRunning { get; private set; }

        public virtual void OnCreate()
        {
            IsRunning = true;
        }

        public virtual void OnDestroy()
        {
            IsRunning = false;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ServiceAttribute : Attribute
    {
        public string Name { get; set; }
    }
}

namespace Android.Service.Notification
{
    public class StatusBarNotification : Java.Lang.Object
    {
        internal StatusBarNotification(int id, App.Notification notification)
        {
            Id = id;
            Notification = notification;
        }

        public int Id { get; }

        public App.Notification Notification { get; }
    }
}
