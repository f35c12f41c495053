// Stand-in for MvvmCross (Android): the registry that says which target binding serves a property of a view type.
using System;
using System.Collections.Generic;
using MvvmCross.Binding.Bindings;
using MvvmCross.Binding.Bindings.Target;

namespace MvvmCross.Binding.Bindings.Target.Construction
{
    public interface IMvxTargetBindingFactoryRegistry
    {
        /// <summary>
        /// Makes <paramref name="factory"/> build the binding of <paramref name="targetName"/> on
        /// targets of <paramref name="targetType"/> and its derived types.
        /// </summary>
        void RegisterFactory(Type targetType, string targetName, Func<object, IMvxTargetBinding> factory);

        /// <summary>
        /// Builds the binding of <paramref name="targetName"/> on the target: the registration of the
        /// target's nearest type wins (a type registered again is replaced); with none, a plain
        /// property binding when the target has a public property of that name.
        /// </summary>
        bool TryCreateBinding(object target, string targetName, out IMvxTargetBinding binding);
    }

    public class MvxTargetBindingFactoryRegistry : IMvxTargetBindingFactoryRegistry
    {
        private readonly Dictionary<string, Dictionary<Type, Func<object, IMvxTargetBinding>>> _factories =
            new Dictionary<string, Dictionary<Type, Func<object, IMvxTargetBinding>>>();

        private readonly object _lock = new object();

        public void RegisterFactory(Type targetType, string targetName, Func<object, IMvxTargetBinding> factory)
        {
            lock (_lock)
            {
                if (!_factories.TryGetValue(targetName, out var byType))
                {
                    _factories[targetName] = byType = new Dictionary<Type, Func<object, IMvxTargetBinding>>();
                }

                byType[targetType] = factory;
            }
        }

        public bool TryCreateBinding(object target, string targetName, out IMvxTargetBinding binding)
        {
            binding = null;
            if (target == null || string.IsNullOrEmpty(targetName))
            {
                return false;
            }

            Func<object, IMvxTargetBinding> factory = null;
            lock (_lock)
            {
                if (_factories.TryGetValue(targetName, out var byType))
                {
                    for (var type = target.GetType(); type != null && factory == null; type = type.BaseType)
                    {
                        byType.TryGetValue(type, out factory);
                    }
                }
            }

            if (factory != null)
            {
                binding = factory(target);
                return binding != null;
            }

            var property = MvxValueHelpers.FindProperty(target.GetType(), targetName);
            if (property == null)
            {
                return false;
            }

            binding = new MvxPropertyInfoTargetBinding(target, property);
            return true;
        }
    }

    public static class MvxTargetBindingFactoryRegistryExtensions
    {
        /// <summary>
        /// Registers <paramref name="bindingType"/>, a target binding made with (object target,
        /// PropertyInfo property), for the <paramref name="targetName"/> property of
        /// <paramref name="targetType"/> views.
        /// </summary>
        public static void RegisterPropertyInfoBindingFactory(this IMvxTargetBindingFactoryRegistry registry, Type bindingType, Type targetType, string targetName)
        {
            if (!typeof(IMvxTargetBinding).IsAssignableFrom(bindingType))
            {
                throw new ArgumentException($"{bindingType.FullName} is no target binding.", nameof(bindingType));
            }

            registry.RegisterFactory(targetType, targetName, target =>
            {
                var property = MvxValueHelpers.FindProperty(target.GetType(), targetName)
                               ?? throw new InvalidOperationException($"{target.GetType().Name} has no property '{targetName}'.");
                return (IMvxTargetBinding)Activator.CreateInstance(bindingType, target, property);
            });
        }
    }
}
