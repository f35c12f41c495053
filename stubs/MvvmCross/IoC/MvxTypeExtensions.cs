// Stand-in for MvvmCross: assembly scanning and bulk registration (CreatableTypes ... AsInterfaces().RegisterAs...).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MvvmCross.IoC
{
    /// <summary>
    /// A concrete type together with the service types it is to be registered under.
    /// </summary>
    public class ServiceTypeAndImplementationTypePair
    {
        public ServiceTypeAndImplementationTypePair(List<Type> serviceTypes, Type implementationType)
        {
            ServiceTypes = serviceTypes;
            ImplementationType = implementationType;
        }

        public List<Type> ServiceTypes { get; }

        public Type ImplementationType { get; }
    }

    /// <summary>
    /// Finds the types of an assembly the container can build, filters them by name and registers
    /// them under their interfaces.
    /// </summary>
    public static class MvxTypeExtensions
    {
        /// <summary>
        /// Concrete, non-generic classes of <paramref name="assembly"/> that have a public instance
        /// constructor. Types that fail to load are skipped.
        /// </summary>
        public static IEnumerable<Type> CreatableTypes(this Assembly assembly)
        {
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException exception)
            {
                types = exception.Types.Where(t => t != null).ToArray();
            }

            return types.Where(t => t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition)
                        .Where(t => t.GetConstructors(BindingFlags.Public | BindingFlags.Instance).Any());
        }

        public static IEnumerable<Type> EndingWith(this IEnumerable<Type> types, string endingWith)
        {
            return types.Where(t => t.Name.EndsWith(endingWith, StringComparison.Ordinal));
        }

        public static IEnumerable<Type> StartingWith(this IEnumerable<Type> types, string startingWith)
        {
            return types.Where(t => t.Name.StartsWith(startingWith, StringComparison.Ordinal));
        }

        /// <summary>
        /// Pairs each type with every interface it implements.
        /// </summary>
        public static IEnumerable<ServiceTypeAndImplementationTypePair> AsInterfaces(this IEnumerable<Type> types)
        {
            return types.Select(t => new ServiceTypeAndImplementationTypePair(t.GetInterfaces().ToList(), t));
        }

        /// <summary>
        /// Builds each type now (with injection) and registers that one instance under all its
        /// service types.
        /// </summary>
        public static void RegisterAsSingleton(this IEnumerable<ServiceTypeAndImplementationTypePair> pairs)
        {
            var ioc = Mvx.IoCProvider;
            foreach (var pair in pairs.ToList())
            {
                if (pair.ServiceTypes.Count == 0)
                {
                    continue;
                }

                var instance = ioc.IoCConstruct(pair.ImplementationType);
                foreach (var serviceType in pair.ServiceTypes)
                {
                    ioc.RegisterSingleton(serviceType, instance);
                }
            }
        }

        /// <summary>
        /// Registers each type so that it is built on first resolve of any of its service types,
        /// and that one instance is shared by all of them.
        /// </summary>
        public static void RegisterAsLazySingleton(this IEnumerable<ServiceTypeAndImplementationTypePair> pairs)
        {
            var ioc = (MvxIoCProvider)Mvx.IoCProvider;
            foreach (var pair in pairs.ToList())
            {
                ioc.RegisterLazySingleton(pair.ServiceTypes, pair.ImplementationType);
            }
        }
    }
}
