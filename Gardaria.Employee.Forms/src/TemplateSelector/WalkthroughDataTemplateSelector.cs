/*
 * Picks a walkthrough page template by the item's exact runtime type. On first use it scans the
 * assemblies already loaded whose full name starts with the app prefix, finds classes implementing
 * IWalkthroughTemplatedContentView<T>, and maps each T to a DataTemplate of that class. The Lazy
 * field builds this map once per process and shares it across all instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.TemplateSelector
{
    public class WalkthroughDataTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Marks a view as the walkthrough page for items of type T; the selector finds the views
        /// by this interface.
        /// </summary>
        public interface IWalkthroughTemplatedContentView<T>
        {
        }

        private static readonly Lazy<IDictionary<Type, DataTemplate>> _templates = new Lazy<IDictionary<Type, DataTemplate>>(LoadTemplates);
        /// <summary>
        /// Generic interfaces are looked up by metadata name, where `1 marks one type parameter.
        /// </summary>
        private const string dataTemplateInterfaceName = "IWalkthroughTemplatedContentView`1";

        private static IDictionary<Type, DataTemplate> LoadTemplates()
        {
            const string prefix = "Gardaria.Employee";
            var types = AppDomain.CurrentDomain.GetAssemblies()
                .Where(assembly => assembly.FullName.StartsWith(prefix))
                .SelectMany(assembly =>
                {
                    try
                    {
                        return assembly.GetTypes();
                    }
                    catch (System.Reflection.ReflectionTypeLoadException ex)
                    {
                        // When some types fail to load, the ones that did load are still scanned.
                        return ex.Types.Where(type => type != null);
                    }
                })
                .Where(type => type.IsClass && type.GetInterface(dataTemplateInterfaceName) != null);

            var result = new Dictionary<Type, DataTemplate>();

            foreach (var type in types)
            {
                var key = type.GetInterface(dataTemplateInterfaceName).GetGenericArguments().First();
                // Two classes for the same T make Add throw, so the map fails to build.
                result.Add(key, new DataTemplate(type));
            }

            return result;
        }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // The match is on the exact type, so a subclass of a registered T gets null.
            if (_templates.Value.ContainsKey(item.GetType()))
            {
                return _templates.Value[item.GetType()];
            }
            return null;
        }
    }
}
