// Stand-in for MvvmCross: the IoC container contract the code calls through Mvx.IoCProvider.
using System;

namespace MvvmCross.IoC
{
    /// <summary>
    /// Registers services (singletons, lazy singletons, types built per resolve) and resolves them,
    /// injecting registered services into constructors.
    /// </summary>
    public interface IMvxIoCProvider
    {
        /// <summary>True when <paramref name="type"/> has a registration.</summary>
        bool CanResolve(Type type);

        /// <summary>Resolves a registered service; throws when there is none.</summary>
        T Resolve<T>() where T : class;

        /// <summary>Resolves a registered service; throws when there is none.</summary>
        object Resolve(Type type);

        /// <summary>Resolves a registered service, or returns false when there is none.</summary>
        bool TryResolve<T>(out T resolved) where T : class;

        /// <summary>Resolves a service registered as a singleton; throws for any other registration.</summary>
        T GetSingleton<T>() where T : class;

        /// <summary>Registers one shared instance.</summary>
        void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class;

        /// <summary>Registers a shared instance built by <paramref name="theConstructor"/> on first resolve.</summary>
        void RegisterSingleton<TInterface>(Func<TInterface> theConstructor) where TInterface : class;

        /// <summary>Registers one shared instance under <paramref name="serviceType"/>.</summary>
        void RegisterSingleton(Type serviceType, object theObject);

        /// <summary>Registers a factory called on every resolve.</summary>
        void RegisterType<TInterface>(Func<TInterface> constructor) where TInterface : class;

        /// <summary>Registers <typeparamref name="TType"/> as itself, built (with injection) on every resolve.</summary>
        void RegisterType<TType>() where TType : class;

        /// <summary>Registers <paramref name="implementationType"/>, built (with injection) on every resolve of <paramref name="serviceType"/>.</summary>
        void RegisterType(Type serviceType, Type implementationType);

        /// <summary>Builds <paramref name="type"/> through its constructor, injecting registered services.</summary>
        object IoCConstruct(Type type);
    }
}
