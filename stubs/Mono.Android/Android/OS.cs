// Stand-in for the Android host (Mono.Android): Android.OS — bundles, the build version this host
// reports, the main looper and handler, and the shared storage folders.
using System;
using System.Collections.Generic;
using Java.Lang;

namespace Android.OS
{
    /// <summary>
    /// A map of values by key, as activities, fragments and intents pass them.
    /// </summary>
    public class Bundle : Java.Lang.Object
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public Bundle()
        {
        }

        public Bundle(Bundle other)
        {
            if (other != null)
            {
                PutAll(other);
            }
        }

        public bool ContainsKey(string key) => key != null && _values.ContainsKey(key);

        public bool IsEmpty => _values.Count == 0;

        public int Size() => _values.Count;

        public void PutAll(Bundle other)
        {
            foreach (var pair in other._values)
            {
                _values[pair.Key] = pair.Value;
            }
        }

        public void PutBoolean(string key, bool value) => _values[key] = value;

        public void PutInt(string key, int value) => _values[key] = value;

        public void PutDouble(string key, double value) => _values[key] = value;

        public void PutString(string key, string value) => _values[key] = value;

        public bool GetBoolean(string key, bool defaultValue = false) => Get(key, defaultValue);

        public int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);

        public string GetString(string key) => Get<string>(key, null);

        public string GetString(string key, string defaultValue) => Get(key, defaultValue);

        /// <summary>
        /// The value of the key as any type, or null.
        /// </summary>
        public object Get(string key) => key != null && _values.TryGetValue(key, out var value) ? value : null;

        public void Remove(string key) => _values.Remove(key);

        private T Get<T>(string key, T defaultValue)
        {
            return key != null && _values.TryGetValue(key, out var value) && value is T typed ? typed : defaultValue;
        }
    }

    public enum BuildVersionCodes
    {
        Kitkat = 19,
        Lollipop = 21,
        M = 23,
        N = 24,
        O = 26,
        P = 28,
        Q = 29,
        R = 30,
        S = 31,
        Tiramisu = 33,
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// The API level this host behaves as (Android 13).
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Tiramisu;
        }
    }

    /// <summary>
    /// The message loop of a thread. The host has one main looper; a post to it runs at once on
    /// the posting thread, as the host keeps no message queue.
    /// </summary>
    public sealed class Looper : Java.Lang.Object
    {
        private Looper()
        {
        }

        public static Looper MainLooper { get; } = new Looper();
    }

    public class Handler : Java.Lang.Object
    {
        public Handler(Looper looper)
        {
            Looper = looper;
        }

        public Looper Looper { get; }

        public bool Post(IRunnable runnable)
        {
            runnable.Run();
            return true;
        }

        public bool Post(Action action)
        {
            action();
            return true;
        }
    }

    /// <summary>
    /// The device's clocks; the host's time since boot is the time since this process started.
    /// </summary>
    public static class SystemClock
    {
        private static readonly System.Diagnostics.Stopwatch SinceBoot = System.Diagnostics.Stopwatch.StartNew();

        public static long ElapsedRealtime() => SinceBoot.ElapsedMilliseconds;
    }

    /// <summary>
    /// The shared storage folders' names.
    /// </summary>
    public static class Environment
    {
        public const string DirectoryDownloads = "Download";
    }
}
