// Stand-in for MvvmCross (Android): typed binding sets, set.Bind(view).For(v => v.Text).To(vm => vm.Email.Value).TwoWay(); set.Apply().
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows.Input;
using MvvmCross.Binding.Bindings;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Converters;

namespace MvvmCross.Binding.BindingContext
{
    /// <summary>
    /// The bindings of one owner (a fragment or a view holder) to its data context, a
    /// <typeparamref name="TSource"/>. Nothing is bound until <see cref="Apply"/>.
    /// </summary>
    public class MvxFluentBindingDescriptionSet<TOwningTarget, TSource>
        where TOwningTarget : class, IMvxBindingContextOwner
    {
        private readonly TOwningTarget _owner;
        private readonly List<IMvxFluentBindingDescription> _descriptions = new List<IMvxFluentBindingDescription>();

        public MvxFluentBindingDescriptionSet(TOwningTarget owner)
        {
            _owner = owner ?? throw new ArgumentNullException(nameof(owner));
        }

        /// <summary>Starts a binding of a property of <paramref name="childTarget"/> (a view, or the owner itself).</summary>
        public MvxFluentBindingDescription<TChildTarget, TSource> Bind<TChildTarget>(TChildTarget childTarget)
            where TChildTarget : class
        {
            var description = new MvxFluentBindingDescription<TChildTarget, TSource>(childTarget);
            _descriptions.Add(description);
            return description;
        }

        /// <summary>Binds every description, in the order they were made, to the owner's binding context.</summary>
        public void Apply()
        {
            var context = _owner.BindingContext ?? throw new InvalidOperationException($"{_owner.GetType().Name} has no binding context to bind to.");
            foreach (var description in _descriptions)
            {
                description.Apply(context);
            }

            _descriptions.Clear();
        }
    }

    internal interface IMvxFluentBindingDescription
    {
        void Apply(IMvxBindingContext context);
    }

    /// <summary>
    /// One binding: which property of the target (<see cref="For(string)"/>; without it a command
    /// source binds the target's Click and anything else its Text), which path of the source
    /// (<see cref="To"/>), the converter and the mode.
    /// </summary>
    public class MvxFluentBindingDescription<TTarget, TSource> : IMvxFluentBindingDescription
        where TTarget : class
    {
        private const string ClickTargetName = "Click";
        private const string TextTargetName = "Text";

        private readonly TTarget _target;
        private string _targetName;
        private string[] _sourcePath;
        private Type _sourceType;
        private IMvxValueConverter _converter;
        private string _converterName;
        private object _converterParameter;
        private MvxBindingMode _mode = MvxBindingMode.Default;

        public MvxFluentBindingDescription(TTarget target)
        {
            _target = target;
        }

        /// <summary>The target's property (or binding name, e.g. "Click", "Visible") to bind.</summary>
        public MvxFluentBindingDescription<TTarget, TSource> For(string targetPropertyName)
        {
            _targetName = targetPropertyName;
            return this;
        }

        /// <summary>
        /// The target's property, v => v.Text, or a binding name given by a method on the target,
        /// v => v.BindVisible().
        /// </summary>
        public MvxFluentBindingDescription<TTarget, TSource> For(Expression<Func<TTarget, object>> targetProperty)
        {
            var body = MvxExpressionPaths.StripConvert(targetProperty.Body);
            switch (body)
            {
                case MemberExpression member when member.Expression is ParameterExpression:
                    _targetName = member.Member.Name;
                    break;
                case MethodCallExpression call when call.Type == typeof(string):
                    _targetName = (string)targetProperty.Compile()(_target);
                    break;
                default:
                    throw new ArgumentException($"'{targetProperty}' names no property of the target.", nameof(targetProperty));
            }

            return this;
        }

        /// <summary>The path read from the data context: vm => vm.Email.Value, or vm => vm for the data context itself.</summary>
        public MvxFluentBindingDescription<TTarget, TSource> To(Expression<Func<TSource, object>> sourceProperty)
        {
            _sourcePath = MvxExpressionPaths.ToPath(sourceProperty.Body, out _sourceType);
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> WithConversion(IMvxValueConverter converter, object converterParameter = null)
        {
            _converter = converter;
            _converterName = null;
            _converterParameter = converterParameter;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> WithConversion<TValueConverter>(object converterParameter = null)
            where TValueConverter : IMvxValueConverter, new()
        {
            return WithConversion(new TValueConverter(), converterParameter);
        }

        /// <summary>
        /// A converter registered by name from the setup's value converter assemblies ("Visibility"
        /// for VisibilityValueConverter).
        /// </summary>
        public MvxFluentBindingDescription<TTarget, TSource> WithConversion(string converterName, object converterParameter = null)
        {
            _converter = null;
            _converterName = converterName;
            _converterParameter = converterParameter;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> Mode(MvxBindingMode mode)
        {
            _mode = mode;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> TwoWay() => Mode(MvxBindingMode.TwoWay);

        public MvxFluentBindingDescription<TTarget, TSource> OneWay() => Mode(MvxBindingMode.OneWay);

        public MvxFluentBindingDescription<TTarget, TSource> OneTime() => Mode(MvxBindingMode.OneTime);

        public MvxFluentBindingDescription<TTarget, TSource> OneWayToSource() => Mode(MvxBindingMode.OneWayToSource);

        void IMvxFluentBindingDescription.Apply(IMvxBindingContext context)
        {
            if (_target == null)
            {
                MvxBindingLog.Warn($"binding to '{string.Join(".", _sourcePath ?? new string[0])}' skipped: the {typeof(TTarget).Name} target is null");
                return;
            }

            var path = _sourcePath ?? new string[0];
            var targetName = _targetName
                             ?? (_sourceType != null && typeof(ICommand).IsAssignableFrom(_sourceType) ? ClickTargetName : TextTargetName);

            var registry = Mvx.IoCProvider.TryResolve(out IMvxTargetBindingFactoryRegistry registered)
                ? registered
                : new MvxTargetBindingFactoryRegistry();
            if (!registry.TryCreateBinding(_target, targetName, out var targetBinding))
            {
                MvxBindingLog.Warn($"{_target.GetType().Name} has nothing named '{targetName}' to bind");
                return;
            }

            var converter = _converter;
            if (converter == null && _converterName != null)
            {
                if (!Mvx.IoCProvider.TryResolve(out IMvxValueConverterLookup converters) || !converters.TryFind(_converterName, out converter))
                {
                    MvxBindingLog.Warn($"no value converter is named '{_converterName}'");
                }
            }

            new MvxFullBinding(context, targetBinding, path, converter, _converterParameter, _mode).Start();
        }
    }

    internal static class MvxExpressionPaths
    {
        public static Expression StripConvert(Expression expression)
        {
            while (expression.NodeType == ExpressionType.Convert || expression.NodeType == ExpressionType.ConvertChecked)
            {
                expression = ((UnaryExpression)expression).Operand;
            }

            return expression;
        }

        /// <summary>
        /// The member names from the lambda's parameter down, e.g. vm.Email.Value gives
        /// [Email, Value]; <paramref name="leafType"/> is the static type of the last one.
        /// </summary>
        public static string[] ToPath(Expression body, out Type leafType)
        {
            body = StripConvert(body);
            leafType = body.Type;
            var names = new List<string>();
            while (body is MemberExpression member)
            {
                names.Insert(0, member.Member.Name);
                body = StripConvert(member.Expression);
            }

            if (!(body is ParameterExpression))
            {
                throw new ArgumentException($"'{body}' is no property path of the source.");
            }

            return names.ToArray();
        }
    }
}
