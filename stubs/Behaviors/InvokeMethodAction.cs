// Stand-in for Behaviors.Forms: an action that calls a method by name.
using System;
using System.Linq;
using System.Reflection;
using Xamarin.Forms;

namespace Behaviors
{
    /// <summary>
    /// Calls the public instance method <see cref="MethodName"/> on <see cref="TargetObject"/>, or on
    /// the binding context when no target is set. A method with two parameters gets the event's
    /// sender and arguments, one with one parameter the arguments, one with none nothing.
    /// </summary>
    public class InvokeMethodAction : BindableObject, IAction
    {
        #region BindableProperties

        public static readonly BindableProperty MethodNameProperty = BindableProperty.Create(nameof(MethodName), typeof(string), typeof(InvokeMethodAction));
        public static readonly BindableProperty TargetObjectProperty = BindableProperty.Create(nameof(TargetObject), typeof(object), typeof(InvokeMethodAction));

        #endregion

        #region Public Properties

        public string MethodName
        {
            get { return (string)GetValue(MethodNameProperty); }
            set { SetValue(MethodNameProperty, value); }
        }

        public object TargetObject
        {
            get { return GetValue(TargetObjectProperty); }
            set { SetValue(TargetObjectProperty, value); }
        }

        #endregion

        public bool Execute(object sender, object parameter)
        {
            var target = TargetObject ?? BindingContext;
            if (target == null || string.IsNullOrEmpty(MethodName))
            {
                return false;
            }

            var methods = target.GetType().GetRuntimeMethods()
                .Where(m => m.Name == MethodName && m.IsPublic && !m.IsStatic)
                .OrderByDescending(m => m.GetParameters().Length)
                .ToList();

            var method = methods.FirstOrDefault(m => Fits(m.GetParameters(), sender, parameter))
                ?? throw new ArgumentException($"InvokeMethodAction: no public method '{MethodName}' on {target.GetType().Name} takes these arguments.");

            var count = method.GetParameters().Length;
            var arguments = count == 2 ? new[] { sender, parameter } : count == 1 ? new[] { parameter } : new object[0];
            method.Invoke(target, arguments);
            return true;
        }

        private static bool Fits(ParameterInfo[] parameters, object sender, object parameter)
        {
            switch (parameters.Length)
            {
                case 0:
                    return true;
                case 1:
                    return Accepts(parameters[0].ParameterType, parameter);
                case 2:
                    return Accepts(parameters[0].ParameterType, sender) && Accepts(parameters[1].ParameterType, parameter);
                default:
                    return false;
            }
        }

        private static bool Accepts(Type type, object value)
        {
            return value == null
                ? !type.GetTypeInfo().IsValueType || Nullable.GetUnderlyingType(type) != null
                : type.GetTypeInfo().IsAssignableFrom(value.GetType().GetTypeInfo());
        }
    }
}
