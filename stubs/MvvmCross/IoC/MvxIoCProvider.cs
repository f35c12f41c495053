// Stand-in for MvvmCross: the IoC container itself.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MvvmCross.Exceptions;

namespace MvvmCross.IoC
{
    /// <summary>
    /// Dictionary-based container: each service type maps to a resolver that hands back a shared
    /// instance, builds one lazily and keeps it, or builds a new one on every resolve. The last
    /// registration of a service type wins.
    /// </summary>
    public class MvxIoCProvider : IMvxIoCProvider
    {
        private readonly Dictionary<Type, IResolver> _resolvers = new Dictionary<Type, IResolver>();
        private readonly object _lock = new object();

        /// <summary>
        /// Creates a fresh, empty container and makes it the one <see cref="Mvx.IoCProvider"/> returns.
        /// </summary>
        public static IMvxIoCProvider Initialize()
        {
            // This stub always builds a new, empty container and replaces the current one.
            // MvvmCross instead returns the existing provider when one is already initialized, so
            // calling Initialize twice there keeps the first container's registrations.
            var provider = new MvxIoCProvider();
            Mvx.SetIoCProvider(provider);
            return provider;
        }

        #region Registration

        public void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class
        {
            RegisterSingleton(typeof(TInterface), theObject);
        }

        public void RegisterSingleton<TInterface>(Func<TInterface> theConstructor) where TInterface : class
        {
            Register(typeof(TInterface), new LazySingletonResolver(() => theConstructor()));
        }

        public void RegisterSingleton(Type serviceType, object theObject)
        {
            Register(serviceType, new SingletonResolver(theObject));
        }

        public void RegisterType<TInterface>(Func<TInterface> constructor) where TInterface : class
        {
            Register(typeof(TInterface), new DynamicResolver(() => constructor()));
        }

        public void RegisterType<TType>() where TType : class
        {
            RegisterType(typeof(TType), typeof(TType));
        }

        public void RegisterType(Type serviceType, Type implementationType)
        {
            Register(serviceType, new DynamicResolver(() => IoCConstruct(implementationType)));
        }

        /// <summary>
        /// Registers one lazily built instance under every type in <paramref name="serviceTypes"/>,
        /// so all of them share it.
        /// </summary>
        internal void RegisterLazySingleton(IEnumerable<Type> serviceTypes, Type implementationType)
        {
            var resolver = new LazySingletonResolver(() => IoCConstruct(implementationType));
            foreach (var serviceType in serviceTypes)
            {
                Register(serviceType, resolver);
            }
        }

        private void Register(Type serviceType, IResolver resolver)
        {
            lock (_lock)
            {
                _resolvers[serviceType] = resolver;
            }
        }

        #endregion

        #region Resolution

        public bool CanResolve(Type type)
        {
            lock (_lock)
            {
                return _resolvers.ContainsKey(type);
            }
        }

        public T Resolve<T>() where T : class
        {
            return (T)Resolve(typeof(T));
        }

        public object Resolve(Type type)
        {
            if (!TryGetResolver(type, out var resolver))
            {
                throw new MvxIoCResolveException($"Failed to resolve type {type.FullName}: nothing is registered for it.");
            }
            return resolver.Resolve();
        }

        public bool TryResolve<T>(out T resolved) where T : class
        {
            if (!TryGetResolver(typeof(T), out var resolver))
            {
                resolved = null;
                return false;
            }
            resolved = (T)resolver.Resolve();
            return true;
        }

        public T GetSingleton<T>() where T : class
        {
            if (!TryGetResolver(typeof(T), out var resolver))
            {
                throw new MvxIoCResolveException($"Failed to resolve singleton {typeof(T).FullName}: nothing is registered for it.");
            }
            if (resolver is DynamicResolver)
            {
                throw new MvxIoCResolveException($"{typeof(T).FullName} is registered to be built on every resolve, not as a singleton.");
            }
            return (T)resolver.Resolve();
        }

        /// <summary>
        /// Picks the public constructor with the most parameters that can all be satisfied: from a
        /// registration, or from the parameter's default value.
        /// </summary>
        public object IoCConstruct(Type type)
        {
            if (type.IsAbstract || type.IsInterface || type.ContainsGenericParameters)
            {
                throw new MvxIoCResolveException($"Cannot construct {type.FullName}: it is not a concrete type.");
            }

            var constructors = type.GetConstructors(BindingFlags.Public | BindingFlags.Instance)
                                   .OrderByDescending(c => c.GetParameters().Length);
            var missing = new List<string>();
            foreach (var constructor in constructors)
            {
                var parameters = constructor.GetParameters();
                var unresolvable = parameters.Where(p => !CanResolve(p.ParameterType) && !p.HasDefaultValue).ToList();
                if (unresolvable.Count > 0)
                {
                    missing.AddRange(unresolvable.Select(p => $"{p.ParameterType.Name} {p.Name}"));
                    continue;
                }

                var arguments = parameters.Select(p => CanResolve(p.ParameterType) ? Resolve(p.ParameterType) : p.DefaultValue).ToArray();
                return constructor.Invoke(arguments);
            }

            throw new MvxIoCResolveException($"Cannot construct {type.FullName}: no public constructor can be satisfied (missing: {string.Join(", ", missing.Distinct())}).");
        }

        private bool TryGetResolver(Type type, out IResolver resolver)
        {
            lock (_lock)
            {
                return _resolvers.TryGetValue(type, out resolver);
            }
        }

        #endregion

        #region Resolvers

        private interface IResolver
        {
            object Resolve();
        }

        private sealed class SingletonResolver : IResolver
        {
            private readonly object _instance;

            public SingletonResolver(object instance)
            {
                _instance = instance;
            }

            public object Resolve()
            {
                return _instance;
            }
        }

        /// <summary>
        /// Builds the instance on first resolve and keeps it. A factory that fails is tried again on
        /// the next resolve; a factory that resolves its own service again is reported as a cycle.
        /// </summary>
        private sealed class LazySingletonResolver : IResolver
        {
            private readonly Func<object> _factory;
            private readonly object _lock = new object();
            private object _instance;
            private bool _created;
            private bool _creating;

            public LazySingletonResolver(Func<object> factory)
            {
                _factory = factory;
            }

            public object Resolve()
            {
                lock (_lock)
                {
                    if (_created)
                    {
                        return _instance;
                    }
                    if (_creating)
                    {
                        throw new MvxIoCResolveException("Circular dependency: a lazy singleton was resolved again while it was being built.");
                    }

                    _creating = true;
                    try
                    {
                        _instance = _factory();
                        _created = true;
                        return _instance;
                    }
                    finally
                    {
                        _creating = false;
                    }
                }
            }
        }

        private sealed class DynamicResolver : IResolver
        {
            private readonly Func<object> _factory;

            public DynamicResolver(Func<object> factory)
            {
                _factory = factory;
            }

            public object Resolve()
            {
                return _factory();
            }
        }

        #endregion
    }
}
