// Stand-in for MvvmCross: the static entry point to the IoC container.
using MvvmCross.IoC;

namespace MvvmCross
{
    /// <summary>
    /// Static access to the application's IoC container.
    /// </summary>
    public static class Mvx
    {
        private static IMvxIoCProvider _ioCProvider;
        private static readonly object _lock = new object();

        /// <summary>
        /// The current container. One is created on first use; <see cref="MvxIoCProvider.Initialize"/>
        /// replaces it with a fresh one (the setup does so when the application starts).
        /// </summary>
        public static IMvxIoCProvider IoCProvider
        {
            get
            {
                lock (_lock)
                {
                    return _ioCProvider ?? (_ioCProvider = new MvxIoCProvider());
                }
            }
        }

        /// <summary>
        /// Resolves <typeparamref name="TService"/> from the current container.
        /// </summary>
        public static TService Resolve<TService>() where TService : class
        {
            return IoCProvider.Resolve<TService>();
        }

        internal static void SetIoCProvider(IMvxIoCProvider provider)
        {
            lock (_lock)
            {
                _ioCProvider = provider;
            }
        }
    }
}
