// Stand-in for the Android host (Mono.Android): Android.OS — bundles, the build version this host
// reports, the main looper (the main thread's message queue) and handler, and the shared storage folders.
using System;
using System.Collections.Generic;
using System.Linq;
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
    /// The message loop of a thread. The host has one: the main looper, whose thread (started
    /// when the looper is first asked for) runs the messages posted to it one at a time, in the
    /// order they fall due, as Android's main thread does; the activity lifecycle and the views
    /// run on it. Code on that thread has a SynchronizationContext that posts to it, as on
    /// Xamarin.Android, so an await there continues there. An exception a message throws ends
    /// the process, as on the device.
    /// </summary>
    public sealed class Looper : Java.Lang.Object
    {
        private static readonly Lazy<Looper> Main = new Lazy<Looper>(() => new Looper());

        private readonly SortedDictionary<(long Due, long Order), Action> _queue = new SortedDictionary<(long Due, long Order), Action>();
        private readonly System.Threading.Thread _thread;
        private long _posted;

        private Looper()
        {
            _thread = new System.Threading.Thread(Loop) { IsBackground = true, Name = "main" };
            _thread.Start();
        }

        public static Looper MainLooper => Main.Value;

        public bool IsCurrentThread => System.Threading.Thread.CurrentThread == _thread;

        /// <summary>
        /// Queues the action to run on the looper's thread once <paramref name="delayMillis"/>
        /// have passed, after the messages due before it.
        /// </summary>
        internal void Enqueue(Action action, long delayMillis)
        {
            lock (_queue)
            {
                _queue.Add((SystemClock.UptimeMillis() + Math.Max(0, delayMillis), _posted++), action);
                System.Threading.Monitor.Pulse(_queue);
            }
        }

        /// <summary>
        /// Drops the queued messages that run <paramref name="action"/>.
        /// </summary>
        internal void Remove(Action action)
        {
            lock (_queue)
            {
                foreach (var key in _queue.Where(pair => pair.Value == action).Select(pair => pair.Key).ToList())
                {
                    _queue.Remove(key);
                }
            }
        }

        private void Loop()
        {
            System.Threading.SynchronizationContext.SetSynchronizationContext(new LooperSynchronizationContext(this));
            while (true)
            {
                Action next;
                lock (_queue)
                {
                    while (true)
                    {
                        var wait = _queue.Count == 0 ? System.Threading.Timeout.Infinite : _queue.Keys.First().Due - SystemClock.UptimeMillis();
                        if (_queue.Count > 0 && wait <= 0)
                        {
                            break;
                        }

                        System.Threading.Monitor.Wait(_queue, (int)Math.Min(wait, int.MaxValue));
                    }

                    var first = _queue.First();
                    _queue.Remove(first.Key);
                    next = first.Value;
                }

                next();
            }
        }

        /// <summary>
        /// Continues an await begun on the looper's thread there.
        /// </summary>
        private sealed class LooperSynchronizationContext : System.Threading.SynchronizationContext
        {
            private readonly Looper _looper;

            public LooperSynchronizationContext(Looper looper)
            {
                _looper = looper;
            }

            public override void Post(System.Threading.SendOrPostCallback d, object state) => _looper.Enqueue(() => d(state), 0);

            public override void Send(System.Threading.SendOrPostCallback d, object state)
            {
                if (_looper.IsCurrentThread)
                {
                    d(state);
                    return;
                }

                using (var done = new System.Threading.ManualResetEventSlim())
                {
                    _looper.Enqueue(() =>
                    {
                        try
                        {
                            d(state);
                        }
                        finally
                        {
                            done.Set();
                        }
                    }, 0);
                    done.Wait();
                }
            }

            public override System.Threading.SynchronizationContext CreateCopy() => this;
        }
    }

    /// <summary>
    /// Posts work to a looper's queue.
    /// </summary>
    public class Handler : Java.Lang.Object
    {
        public Handler(Looper looper)
        {
            Looper = looper;
        }

        public Looper Looper { get; }

        public bool Post(IRunnable runnable) => Post(runnable.Run);

        public bool Post(Action action) => PostDelayed(action, 0);

        public bool PostDelayed(Action action, long delayMillis)
        {
            Looper.Enqueue(action, delayMillis);
            return true;
        }

        public void RemoveCallbacks(Action action) => Looper.Remove(action);
    }

    /// <summary>
    /// The device's clocks; the host's time since boot is the time since this process started.
    /// </summary>
    public static class SystemClock
    {
        private static readonly System.Diagnostics.Stopwatch SinceBoot = System.Diagnostics.Stopwatch.StartNew();

        public static long ElapsedRealtime() => SinceBoot.ElapsedMilliseconds;

        public static long UptimeMillis() => SinceBoot.ElapsedMilliseconds;
    }

    /// <summary>
    /// The shared storage folders' names.
    /// </summary>
    public static class Environment
    {
        public const string DirectoryDownloads = "Download";
    }
}
