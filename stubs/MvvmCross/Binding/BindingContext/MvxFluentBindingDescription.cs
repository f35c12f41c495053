// Stand-in for MvvmCross: fluent one-way bindings, owner.CreateBinding(target).For("X").To("Path").Apply().
using System;
using System.ComponentModel;
using System.Reflection;
using MvvmCross.Base;

namespace MvvmCross.Binding.BindingContext
{
    public static class MvxBindingContextOwnerExtensions
    {
        /// <summary>
        /// Starts a binding of a property of <paramref name="target"/> to a path on the owner's data
        /// context.
        /// </summary>
        public static MvxFluentBindingDescription<TTarget> CreateBinding<TTarget>(this IMvxBindingContextOwner owner, TTarget target)
            where TTarget : class
        {
            return new MvxFluentBindingDescription<TTarget>(owner, target);
        }
    }

    public class MvxFluentBindingDescription<TTarget>
        where TTarget : class
    {
        private readonly IMvxBindingContextOwner _owner;
        private readonly TTarget _target;
        private string _targetProperty;
        private string _sourcePath;

        public MvxFluentBindingDescription(IMvxBindingContextOwner owner, TTarget target)
        {
            _owner = owner;
            _target = target;
        }

        /// <summary>The target's property to set.</summary>
        public MvxFluentBindingDescription<TTarget> For(string targetPropertyName)
        {
            _targetProperty = targetPropertyName;
            return this;
        }

        /// <summary>The path ("Name" or "A.B") read from the data context.</summary>
        public MvxFluentBindingDescription<TTarget> To(string sourcePropertyPath)
        {
            _sourcePath = sourcePropertyPath;
            return this;
        }

        /// <summary>
        /// Sets the target property now and again whenever the data context, or the source's first
        /// property on the path, changes. The binding lives as long as the owner's binding context.
        /// </summary>
        public void Apply()
        {
            var property = _target.GetType().GetProperty(_targetProperty, BindingFlags.Public | BindingFlags.Instance);
            if (property == null || !property.CanWrite)
            {
                throw new InvalidOperationException($"{_target.GetType().Name} has no settable property '{_targetProperty}' to bind.");
            }

            new MvxPathBinding(_owner.BindingContext, _target, property, _sourcePath).Start();
        }
    }

    /// <summary>
    /// One-way binding from a property path on a data context to a target property. Updates are
    /// applied on the main thread.
    /// </summary>
    internal sealed class MvxPathBinding : MvxMainThreadDispatchingObject
    {
        private readonly IMvxBindingContext _context;
        private readonly object _target;
        private readonly PropertyInfo _targetProperty;
        private readonly string[] _path;
        private INotifyPropertyChanged _source;

        public MvxPathBinding(IMvxBindingContext context, object target, PropertyInfo targetProperty, string sourcePath)
        {
            _context = context;
            _target = target;
            _targetProperty = targetProperty;
            _path = string.IsNullOrEmpty(sourcePath) ? new string[0] : sourcePath.Split('.');
        }

        public void Start()
        {
            _context.DataContextChanged += (sender, args) => Attach();
            Attach();
        }

        private void Attach()
        {
            if (_source != null)
            {
                _source.PropertyChanged -= OnSourcePropertyChanged;
            }

            _source = _context.DataContext as INotifyPropertyChanged;
            if (_source != null)
            {
                _source.PropertyChanged += OnSourcePropertyChanged;
            }
            Update();
        }

        private void OnSourcePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.PropertyName) || _path.Length == 0 || e.PropertyName == _path[0])
            {
                Update();
            }
        }

        private void Update()
        {
            var value = Evaluate(_context.DataContext);
            InvokeOnMainThread(() => _targetProperty.SetValue(_target, value));
        }

        private object Evaluate(object source)
        {
            var current = source;
            foreach (var part in _path)
            {
                if (current == null)
                {
                    return null;
                }
                current = current.GetType().GetProperty(part, BindingFlags.Public | BindingFlags.Instance)?.GetValue(current);
            }
            return current;
        }
    }
}
