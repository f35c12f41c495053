// Stand-in for the Android host (Mono.Android): the host's own context (Android's ContextImpl) that
// the application wraps: the resources, services, activity starts, preferences and folders of the
// one app on this machine.
using System;
using System.Collections.Generic;
using System.IO;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Views;

namespace Android.Content
{
    internal sealed class HostContext : Context
    {
        /// <summary>
        /// Folder for the app's data; a setting shared with the other stand-ins.
        /// </summary>
        public const string AppDataVariable = "GARDARIA_APP_DATA";

        private static readonly Resources SharedResources = new Resources();
        private static readonly Dictionary<string, SharedPreferences> Preferences = new Dictionary<string, SharedPreferences>();

        private readonly Application _application;
        private readonly Dictionary<string, Java.Lang.Object> _services = new Dictionary<string, Java.Lang.Object>();
        private Resources.Theme _theme;

        public HostContext(Application application)
        {
            _application = application;
        }

        public override Resources Resources => SharedResources;

        public override Context ApplicationContext => _application;

        public override Resources.Theme Theme
        {
            get
            {
                if (_theme == null)
                {
                    _theme = SharedResources.NewTheme();
                    _theme.ApplyStyle(SharedResources.DefaultThemeId(), true);
                }

                return _theme;
            }
        }

        public override AssetManager Assets { get; } = new AssetManager();

        public override string PackageName => SharedResources.Table.PackageName;

        public override PackageManager PackageManager => new PackageManager(this);

        /// <summary>
        /// Always flagged Debuggable here, unlike Android, which takes the flag from the manifest.
        /// </summary>
        public override ApplicationInfo ApplicationInfo => new ApplicationInfo(PackageName, ApplicationInfoFlags.Debuggable);

        /// <summary>
        /// Only the four services below are made here, and any other name, such as a connectivity
        /// or vibrator service, gives null; Android instead returns a manager for each of its
        /// system services.
        /// </summary>
        public override Java.Lang.Object GetSystemService(string name)
        {
            lock (_services)
            {
                if (_services.TryGetValue(name, out var service))
                {
                    return service;
                }

                switch (name)
                {
                    case LayoutInflaterService:
                        service = new LayoutInflater(_application);
                        break;
                    case NotificationService:
                        service = new NotificationManager(_application);
                        break;
                    case WindowService:
                        service = new WindowManager(SharedResources.DisplayMetrics);
                        break;
                    case AlarmService:
                        service = new AlarmManager();
                        break;
                    default:
                        return null;
                }

                _services[name] = service;
                return service;
            }
        }

        public override void StartActivity(Intent intent) => ActivityHost.Start(intent, null, -1);

        /// <summary>
        /// The mode is ignored and the values live only in memory for this process, unlike Android,
        /// which keeps each named preferences file on disk across runs.
        /// </summary>
        public override ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            lock (Preferences)
            {
                if (!Preferences.TryGetValue(name, out var preferences))
                {
                    preferences = new SharedPreferences();
                    Preferences[name] = preferences;
                }

                return preferences;
            }
        }

        /// <summary>
        /// "external/&lt;type&gt;" under the app's data folder, created when missing.
        /// </summary>
        public override Java.IO.File GetExternalFilesDir(string type)
        {
            var folder = Path.Combine(DataDirectory, "external", type ?? string.Empty);
            Directory.CreateDirectory(folder);
            return new Java.IO.File(folder);
        }

        /// <summary>
        /// The setting's folder, else "Gardaria.Employee" in the user's local app-data folder.
        /// </summary>
        private static string DataDirectory
        {
            get
            {
                var folder = Environment.GetEnvironmentVariable(AppDataVariable);
                if (string.IsNullOrWhiteSpace(folder))
                {
                    var localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    folder = Path.Combine(string.IsNullOrEmpty(localAppData) ? Path.GetTempPath() : localAppData, "Gardaria.Employee");
                }

                return folder;
            }
        }

        private sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
        {
            private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

            public int GetInt(string key, int defValue)
            {
                lock (_values)
                {
                    return _values.TryGetValue(key, out var value) && value is int number ? number : defValue;
                }
            }

            public string GetString(string key, string defValue)
            {
                lock (_values)
                {
                    return _values.TryGetValue(key, out var value) && value is string text ? text : defValue;
                }
            }

            public ISharedPreferencesEditor Edit() => new Editor(this);

            private sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
            {
                private readonly SharedPreferences _owner;
                private readonly Dictionary<string, object> _changes = new Dictionary<string, object>();

                public Editor(SharedPreferences owner)
                {
                    _owner = owner;
                }

                public ISharedPreferencesEditor PutInt(string key, int value)
                {
                    _changes[key] = value;
                    return this;
                }

                public ISharedPreferencesEditor PutString(string key, string value)
                {
                    _changes[key] = value;
                    return this;
                }

                /// <summary>
                /// Apply writes synchronously through Commit here; on Android, Apply updates memory
                /// at once and writes to disk in the background.
                /// </summary>
                public void Apply() => Commit();

                public bool Commit()
                {
                    lock (_owner._values)
                    {
                        foreach (var change in _changes)
                        {
                            _owner._values[change.Key] = change.Value;
                        }
                    }

                    // Always true here; Android's Commit returns false when the write to disk
                    // fails.
                    return true;
                }
            }
        }
    }
}
