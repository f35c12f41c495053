// Stand-in for the Android host (Mono.Android): notifications, pending intents, alarms and services.
// The notification manager keeps the posted notifications and channels (the host's status bar), for
// a host program to read; alarms send their pending intents on timers.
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
        private static readonly List<PendingIntent> _made = new List<PendingIntent>();

        private readonly bool _isBroadcast;

        private PendingIntent(Context context, Intent intent, int requestCode = 0, bool isBroadcast = false)
        {
            Context = context;
            Intent = intent;
            RequestCode = requestCode;
            _isBroadcast = isBroadcast;
        }

        public Context Context { get; }

        public Intent Intent { get; private set; }

        public int RequestCode { get; }

        /// <summary>
        /// As Android does, asking again for the same pending intent (<see cref="IsSameAs"/>) gives
        /// the one made before, whose extras <see cref="PendingIntentFlags.UpdateCurrent"/> replaces.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            var made = new PendingIntent(context, new Intent(intent), requestCode);
            lock (_made)
            {
                var same = _made.FirstOrDefault(made.IsSameAs);
                if (same == null)
                {
                    _made.Add(made);
                    return made;
                }

                if (flags.HasFlag(PendingIntentFlags.UpdateCurrent))
                {
                    same.Intent = made.Intent;
                }

                return same;
            }
        }

        /// <summary>
        /// A pending broadcast to the receiver class the intent names.
        /// </summary>
        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(context, new Intent(intent), requestCode, true);

        /// <summary>
        /// Starts the activity, or, for a broadcast, makes the receiver and lets it receive the
        /// intent.
        /// </summary>
        public void Send()
        {
            if (!_isBroadcast)
            {
                Context.StartActivity(Intent);
                return;
            }

            var receiver = (BroadcastReceiver)Activator.CreateInstance(Intent.Component ?? throw new InvalidOperationException("The broadcast names no receiver."));
            receiver.OnReceive(Context, new Intent(Intent));
        }

        /// <summary>
        /// Pending intents are the same when they do the same thing: same kind, request code,
        /// action and target class.
        /// </summary>
        public bool IsSameAs(PendingIntent other)
        {
            return other != null && other._isBroadcast == _isBroadcast && other.RequestCode == RequestCode
                && other.Intent.Action == Intent.Action && other.Intent.Component == Intent.Component;
        }
    }

    public enum AlarmType
    {
        RtcWakeup = 0,
        Rtc = 1,
        ElapsedRealtimeWakeup = 2,
        ElapsedRealtime = 3,
    }

    /// <summary>
    /// Alarms that send a pending intent at a time and then again at an interval, on a timer of
    /// this process. Setting an alarm for the same pending intent replaces it.
    /// </summary>
    public sealed class AlarmManager : Java.Lang.Object
    {
        public const long IntervalFifteenMinutes = 15 * 60 * 1000;
        public const long IntervalHalfHour = 2 * IntervalFifteenMinutes;
        public const long IntervalHour = 2 * IntervalHalfHour;

        private readonly List<KeyValuePair<PendingIntent, System.Threading.Timer>> _alarms = new List<KeyValuePair<PendingIntent, System.Threading.Timer>>();

        internal AlarmManager()
        {
        }

        /// <summary>
        /// The pending intents of the alarms set.
        /// </summary>
        public IReadOnlyList<PendingIntent> Alarms
        {
            get
            {
                lock (_alarms)
                {
                    return _alarms.Select(alarm => alarm.Key).ToArray();
                }
            }
        }

        /// <summary>
        /// Sends <paramref name="operation"/> at <paramref name="triggerAtMillis"/> (wall clock
        /// milliseconds for the Rtc types, milliseconds since start for the ElapsedRealtime types)
        /// and every <paramref name="intervalMillis"/> after.
        /// </summary>
        public void SetInexactRepeating(AlarmType type, long triggerAtMillis, long intervalMillis, PendingIntent operation)
        {
            if (operation == null)
            {
                throw new ArgumentNullException(nameof(operation));
            }

            var now = type == AlarmType.Rtc || type == AlarmType.RtcWakeup ? DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() : Android.OS.SystemClock.ElapsedRealtime();
            var dueTime = Math.Max(0, triggerAtMillis - now);
            Cancel(operation);
            lock (_alarms)
            {
                var timer = new System.Threading.Timer(state => operation.Send(), null, dueTime, Math.Max(1, intervalMillis));
                _alarms.Add(new KeyValuePair<PendingIntent, System.Threading.Timer>(operation, timer));
            }
        }

        /// <summary>
        /// Removes the alarms that send the same pending intent.
        /// </summary>
        public void Cancel(PendingIntent operation)
        {
            lock (_alarms)
            {
                foreach (var alarm in _alarms.Where(alarm => alarm.Key.IsSameAs(operation)).ToArray())
                {
                    alarm.Value.Dispose();
                    _alarms.Remove(alarm);
                }
            }
        }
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
