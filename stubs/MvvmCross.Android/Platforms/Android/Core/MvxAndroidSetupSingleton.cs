// Stand-in for MvvmCross (Android): finds the application's setup and brings it up once per process.
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.Content;
using MvvmCross.Logging;

namespace MvvmCross.Platforms.Android.Core
{
    /// <summary>
    /// What the singleton needs of a setup: the application context first, then one
    /// initialization, and the app start.
    /// </summary>
    internal interface IMvxAndroidSetup
    {
        void PlatformInitialize(Context applicationContext);

        void InitializeAll();

        Task StartAsync(object hint = null);
    }

    /// <summary>
    /// The one setup of the process: the concrete setup class of the application (the class
    /// deriving from MvxFormsAndroidSetup, e.g. Setup), made on first request with the
    /// application context. The framework is initialized once, on the first
    /// <see cref="EnsureInitialized"/>, and the app start runs once.
    /// </summary>
    public sealed class MvxAndroidSetupSingleton
    {
        private static readonly object InstanceLock = new object();
        private static MvxAndroidSetupSingleton _instance;

        private readonly object _lock = new object();
        private bool _initialized;
        private Task _start;

        private MvxAndroidSetupSingleton(IMvxAndroidSetup setup)
        {
            Setup = setup;
        }

        internal IMvxAndroidSetup Setup { get; }

        public static MvxAndroidSetupSingleton EnsureSingletonAvailable(Context applicationContext)
        {
            lock (InstanceLock)
            {
                if (_instance == null)
                {
                    var setup = (IMvxAndroidSetup)Activator.CreateInstance(FindSetupType(applicationContext));
                    setup.PlatformInitialize(applicationContext);
                    _instance = new MvxAndroidSetupSingleton(setup);
                }

                return _instance;
            }
        }

        /// <summary>Initializes the framework (container, app, views, presenter) the first time only.</summary>
        public void EnsureInitialized()
        {
            lock (_lock)
            {
                if (_initialized)
                {
                    return;
                }

                Setup.InitializeAll();
                _initialized = true;
            }
        }

        /// <summary>
        /// Runs the app start the first time it is asked for; later calls get the same task. A
        /// failure is written to the log.
        /// </summary>
        internal Task EnsureStarted(object hint)
        {
            lock (_lock)
            {
                if (_start == null)
                {
                    _start = Setup.StartAsync(hint);
                    _start.ContinueWith(task =>
                    {
                        if (Mvx.IoCProvider.TryResolve(out IMvxLog log))
                        {
                            log.Log(MvxLogLevel.Error, () => "App start failed", task.Exception?.GetBaseException());
                        }
                    }, TaskContinuationOptions.OnlyOnFaulted);
                }

                return _start;
            }
        }

        /// <summary>
        /// The setup class: a concrete, parameterless setup in the application context's assembly,
        /// or else in any loaded assembly; there must be exactly one.
        /// </summary>
        private static Type FindSetupType(Context applicationContext)
        {
            var candidates = SetupTypes(applicationContext.GetType().Assembly);
            if (candidates.Length == 0)
            {
                candidates = AppDomain.CurrentDomain.GetAssemblies()
                                      .Where(assembly => !assembly.IsDynamic)
                                      .SelectMany(SetupTypes)
                                      .ToArray();
            }

            if (candidates.Length != 1)
            {
                throw new InvalidOperationException(candidates.Length == 0
                    ? "No setup class (deriving from MvxFormsAndroidSetup) was found."
                    : "More than one setup class was found: " + string.Join(", ", candidates.Select(type => type.FullName)));
            }

            return candidates[0];
        }

        private static Type[] SetupTypes(Assembly assembly)
        {
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException exception)
            {
                types = exception.Types.Where(type => type != null).ToArray();
            }

            return types.Where(type => !type.IsAbstract && !type.ContainsGenericParameters
                                       && typeof(IMvxAndroidSetup).IsAssignableFrom(type)
                                       && type.GetConstructor(Type.EmptyTypes) != null)
                        .ToArray();
        }
    }
}
