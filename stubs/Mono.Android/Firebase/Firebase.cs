// Stand-in for the Android host (Xamarin.Firebase, Crashlytics and Fabric bindings): Firebase as this
// machine has it — no Google servers. Messaging keeps the topics and a device token, remote config
// serves the app's bundled defaults, analytics keeps the logged events, and Crashlytics writes
// unhandled and reported exceptions to the standard error stream.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;

namespace Firebase
{
    public sealed class FirebaseApp : Java.Lang.Object
    {
        private static FirebaseApp _instance;

        private FirebaseApp(Context context)
        {
            ApplicationContext = context.ApplicationContext ?? context;
        }

        public Context ApplicationContext { get; }

        public static FirebaseApp Instance => _instance ?? throw new Java.Lang.RuntimeException("Default FirebaseApp is not initialized in this process. Make sure to call FirebaseApp.InitializeApp(Context) first.");

        /// <summary>
        /// Makes the default app once; later calls return it.
        /// </summary>
        public static FirebaseApp InitializeApp(Context context)
        {
            return _instance ??= new FirebaseApp(context);
        }
    }
}

namespace Firebase.Messaging
{
    /// <summary>
    /// The device's topic subscriptions.
    /// </summary>
    public sealed class FirebaseMessaging : Java.Lang.Object
    {
        private readonly HashSet<string> _topics = new HashSet<string>();

        private FirebaseMessaging()
        {
        }

        public static FirebaseMessaging Instance { get; } = new FirebaseMessaging();

        public IReadOnlyCollection<string> Topics
        {
            get
            {
                lock (_topics)
                {
                    return _topics.ToArray();
                }
            }
        }

        public Task SubscribeToTopic(string topic)
        {
            lock (_topics)
            {
                _topics.Add(topic);
            }

            return Task.CompletedTask;
        }

        public Task UnsubscribeFromTopic(string topic)
        {
            lock (_topics)
            {
                _topics.Remove(topic);
            }

            return Task.CompletedTask;
        }
    }

    /// <summary>
    /// A push message: its data and, for a display message, its notification.
    /// </summary>
    public class RemoteMessage : Java.Lang.Object
    {
        private readonly Notification _notification;

        public RemoteMessage(IDictionary<string, string> data, Notification notification)
        {
            Data = new Dictionary<string, string>(data ?? new Dictionary<string, string>());
            _notification = notification;
        }

        public IDictionary<string, string> Data { get; }

        public Notification GetNotification() => _notification;

        public class Notification : Java.Lang.Object
        {
            public Notification(string title, string body)
            {
                Title = title;
                Body = body;
            }

            public string Title { get; }

            public string Body { get; }
        }
    }

    /// <summary>
    /// Receives push messages and token changes; a host program hands it messages with
    /// OnMessageReceived.
    /// </summary>
    public abstract class FirebaseMessagingService : Service
    {
        protected FirebaseMessagingService()
        {
        }

        public abstract void OnMessageReceived(RemoteMessage message);

        /// <summary>
        /// The device got a new token; the base makes it the instance id's token.
        /// </summary>
        public virtual void OnNewToken(string token)
        {
            Iid.FirebaseInstanceId.Instance.Token = token;
        }
    }
}

namespace Firebase.Iid
{
    public sealed class FirebaseInstanceId : Java.Lang.Object
    {
        private FirebaseInstanceId()
        {
        }

        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();

        /// <summary>
        /// The device's push token, made on first use.
        /// </summary>
        public string Token { get; internal set; } = Guid.NewGuid().ToString("N");
    }
}

namespace Firebase.RemoteConfig
{
    /// <summary>
    /// Remote settings. With no Firebase server, a fetch brings nothing new and the values are the
    /// app's bundled defaults (an xml resource of key/value entries).
    /// </summary>
    public sealed class FirebaseRemoteConfig : Java.Lang.Object
    {
        private readonly Dictionary<string, string> _defaults = new Dictionary<string, string>();

        private FirebaseRemoteConfig()
        {
        }

        public static FirebaseRemoteConfig Instance { get; } = new FirebaseRemoteConfig();

        /// <summary>
        /// Reads the defaults from the xml resource (&lt;defaultsMap&gt;&lt;entry&gt;&lt;key/&gt;&lt;value/&gt;).
        /// </summary>
        public Task SetDefaultsAsync(int resourceId)
        {
            var document = Application.Context.Resources.GetXml(resourceId);
            lock (_defaults)
            {
                _defaults.Clear();
                foreach (var entry in document.Root.Elements("entry"))
                {
                    _defaults[(string)entry.Element("key")] = (string)entry.Element("value") ?? string.Empty;
                }
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Asks the server for values; there is none, so nothing new comes.
        /// </summary>
        public Task FetchAsync(long minimumFetchIntervalInSeconds)
        {
            if (minimumFetchIntervalInSeconds < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(minimumFetchIntervalInSeconds));
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Makes fetched values active; with nothing fetched there is nothing to activate.
        /// </summary>
        public bool Activate() => false;

        /// <summary>
        /// The default value of the key, else "".
        /// </summary>
        public string GetString(string key)
        {
            lock (_defaults)
            {
                return _defaults.TryGetValue(key, out var value) ? value : string.Empty;
            }
        }
    }
}

namespace Firebase.Analytics
{
    /// <summary>
    /// Usage analytics. With no Google server, each logged event is kept (in order) and written to
    /// the debug log; user properties are kept by name.
    /// </summary>
    public sealed class FirebaseAnalytics : Java.Lang.Object
    {
        private static FirebaseAnalytics _instance;
        private readonly List<KeyValuePair<string, Android.OS.Bundle>> _events = new List<KeyValuePair<string, Android.OS.Bundle>>();
        private readonly Dictionary<string, string> _userProperties = new Dictionary<string, string>();

        private FirebaseAnalytics()
        {
        }

        public static FirebaseAnalytics GetInstance(Context context)
        {
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }

            return _instance ??= new FirebaseAnalytics();
        }

        public IReadOnlyList<KeyValuePair<string, Android.OS.Bundle>> Events
        {
            get
            {
                lock (_events)
                {
                    return _events.ToArray();
                }
            }
        }

        public IReadOnlyDictionary<string, string> UserProperties
        {
            get
            {
                lock (_userProperties)
                {
                    return new Dictionary<string, string>(_userProperties);
                }
            }
        }

        /// <summary>
        /// Logs the event with its parameters (null for none).
        /// </summary>
        public void LogEvent(string name, Android.OS.Bundle parameters)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("An event needs a name.", nameof(name));
            }

            lock (_events)
            {
                _events.Add(new KeyValuePair<string, Android.OS.Bundle>(name, parameters == null ? new Android.OS.Bundle() : new Android.OS.Bundle(parameters)));
            }

            System.Diagnostics.Debug.WriteLine("FirebaseAnalytics: " + name);
        }

        /// <summary>
        /// Sets the user property; a null value removes it.
        /// </summary>
        public void SetUserProperty(string name, string value)
        {
            lock (_userProperties)
            {
                if (value == null)
                {
                    _userProperties.Remove(name);
                }
                else
                {
                    _userProperties[name] = value;
                }
            }
        }
    }
}

namespace Firebase.Perf
{
    public sealed class FirebasePerformance : Java.Lang.Object
    {
        private FirebasePerformance()
        {
        }

        public static FirebasePerformance Instance { get; } = new FirebasePerformance();

        public bool PerformanceCollectionEnabled { get; set; }
    }
}

namespace Fabric
{
    /// <summary>
    /// A Fabric SDK kit.
    /// </summary>
    public abstract class Kit : Java.Lang.Object
    {
        internal abstract void Start(Context context);
    }

    /// <summary>
    /// Starts the app's kits.
    /// </summary>
    public sealed class Fabric : Java.Lang.Object
    {
        private Fabric(Context context, Kit[] kits)
        {
            Context = context;
            Kits = kits;
        }

        public Context Context { get; }

        public IReadOnlyList<Kit> Kits { get; }

        public static Fabric With(Context context, params Kit[] kits)
        {
            foreach (var kit in kits)
            {
                kit.Start(context);
            }

            return new Fabric(context, kits);
        }
    }
}

namespace Crashlytics
{
    /// <summary>
    /// Crash reports: with managed exceptions handled, an unhandled exception is written to the
    /// standard error stream as a crash report.
    /// </summary>
    public class Crashlytics : Fabric.Kit
    {
        private static bool _handling;

        public Context Context { get; private set; }

        public static void HandleManagedExceptions(bool displayStackTrace)
        {
            if (_handling)
            {
                return;
            }

            _handling = true;
            AppDomain.CurrentDomain.UnhandledException += (sender, args) =>
            {
                var exception = args.ExceptionObject as Exception;
                Console.Error.WriteLine("Crashlytics: " + (displayStackTrace ? exception?.ToString() : exception?.Message));
            };
        }

        /// <summary>
        /// Reports a handled exception, as a non-fatal crash report on the standard error stream.
        /// </summary>
        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine("Crashlytics (non-fatal): " + exception);
        }

        /// <summary>
        /// Adds a line to the crash report log on the standard error stream.
        /// </summary>
        public static void Log(string message)
        {
            Console.Error.WriteLine("Crashlytics: " + message);
        }

        internal override void Start(Context context) => Context = context;
    }
}
