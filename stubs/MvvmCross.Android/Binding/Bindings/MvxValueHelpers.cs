// Stand-in for MvvmCross (Android): the reflection and value helpers the bindings share.
using System;
using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;
using MvvmCross.Logging;

namespace MvvmCross.Binding.Bindings
{
    internal static class MvxValueHelpers
    {
        /// <summary>
        /// The public instance property of that name the type (or its nearest base) declares, so a
        /// property hidden with "new" is the derived one.
        /// </summary>
        public static PropertyInfo FindProperty(Type type, string name)
        {
            for (var current = type; current != null; current = current.BaseType)
            {
                var property = current.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (property != null && property.GetIndexParameters().Length == 0)
                {
                    return property;
                }
            }

            return null;
        }

        /// <summary>
        /// Makes the value fit a property of type <paramref name="type"/>: null becomes the type's
        /// default; a value of the type stays; any value becomes its text for a string; an enum is
        /// read from its name or number; other convertible values (numbers, booleans, text) are
        /// converted. A value that cannot be converted is passed on unchanged.
        /// </summary>
        public static object MakeSafeValue(Type type, object value)
        {
            if (type == null || type == typeof(object))
            {
                return value;
            }

            var underlying = Nullable.GetUnderlyingType(type);
            if (value == null)
            {
                return type.IsValueType && underlying == null ? Activator.CreateInstance(type) : null;
            }

            if (type.IsInstanceOfType(value))
            {
                return value;
            }

            if (type == typeof(string))
            {
                return value.ToString();
            }

            var valueType = underlying ?? type;
            if (valueType.IsInstanceOfType(value))
            {
                return value;
            }

            try
            {
                if (valueType.IsEnum)
                {
                    return value is string text ? Enum.Parse(valueType, text, true) : Enum.ToObject(valueType, value);
                }

                if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(valueType))
                {
                    if (value is string text && text.Length == 0)
                    {
                        return underlying != null ? null : Activator.CreateInstance(valueType);
                    }

                    return Convert.ChangeType(value, valueType, CultureInfo.CurrentCulture);
                }
            }
            catch (Exception exception) when (exception is FormatException || exception is InvalidCastException || exception is OverflowException || exception is ArgumentException)
            {
                MvxBindingLog.Warn($"Cannot convert '{value}' to {type.Name}: {exception.Message}");
            }

            return value;
        }
    }

    /// <summary>
    /// Makes handlers of any event type (EventHandler, EventHandler&lt;T&gt;, ...) that call an action.
    /// </summary>
    internal static class MvxEventHandlers
    {
        public static Delegate Create(Type handlerType, Action action)
        {
            var invoke = handlerType.GetMethod("Invoke");
            var parameters = Array.ConvertAll(invoke.GetParameters(), p => Expression.Parameter(p.ParameterType, p.Name));
            var body = Expression.Invoke(Expression.Constant(action));
            return Expression.Lambda(handlerType, body, parameters).Compile();
        }
    }

    /// <summary>
    /// Writes binding problems to the registered log (bindings that cannot be made or updated do
    /// not stop the screen).
    /// </summary>
    internal static class MvxBindingLog
    {
        public static void Warn(string message)
        {
            if (Mvx.IoCProvider.TryResolve(out IMvxLog log))
            {
                log.Log(MvxLogLevel.Warn, () => "MvxBind: " + message);
            }
        }

        public static void Error(Exception exception, string message)
        {
            if (Mvx.IoCProvider.TryResolve(out IMvxLog log))
            {
                log.Log(MvxLogLevel.Error, () => "MvxBind: " + message, exception);
            }
        }
    }
}
