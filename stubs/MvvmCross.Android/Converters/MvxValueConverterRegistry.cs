// Stand-in for MvvmCross (Android): the value converters known by name, filled from the setup's value converter assemblies.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MvvmCross.IoC;

namespace MvvmCross.Converters
{
    public interface IMvxValueConverterLookup
    {
        bool TryFind(string converterName, out IMvxValueConverter converter);
    }

    /// <summary>
    /// Each converter is known by its class name without the "ValueConverter" or "Converter"
    /// ending (VisibilityValueConverter is "Visibility"); a name registered again is replaced.
    /// </summary>
    public class MvxValueConverterRegistry : IMvxValueConverterLookup
    {
        private readonly Dictionary<string, IMvxValueConverter> _converters = new Dictionary<string, IMvxValueConverter>();
        private readonly object _lock = new object();

        public void AddOrOverwrite(string name, IMvxValueConverter converter)
        {
            lock (_lock)
            {
                _converters[name] = converter;
            }
        }

        /// <summary>Registers one instance of every creatable converter class of the assembly.</summary>
        public void Fill(Assembly assembly)
        {
            var types = assembly.CreatableTypes()
                                .Where(type => typeof(IMvxValueConverter).IsAssignableFrom(type) && !type.IsGenericTypeDefinition
                                               && type.GetConstructor(Type.EmptyTypes) != null);
            foreach (var type in types)
            {
                AddOrOverwrite(NameOf(type), (IMvxValueConverter)Activator.CreateInstance(type));
            }
        }

        public bool TryFind(string converterName, out IMvxValueConverter converter)
        {
            lock (_lock)
            {
                return _converters.TryGetValue(converterName, out converter);
            }
        }

        private static string NameOf(Type type)
        {
            foreach (var suffix in new[] { "ValueConverter", "Converter" })
            {
                if (type.Name.EndsWith(suffix, StringComparison.Ordinal) && type.Name.Length > suffix.Length)
                {
                    return type.Name.Substring(0, type.Name.Length - suffix.Length);
                }
            }

            return type.Name;
        }
    }
}
