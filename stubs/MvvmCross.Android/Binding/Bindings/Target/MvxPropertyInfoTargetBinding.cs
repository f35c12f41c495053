// Stand-in for MvvmCross (Android): binds one property of a target object through its PropertyInfo.
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace MvvmCross.Binding.Bindings.Target
{
    /// <summary>
    /// Sets the target's property, the value first made to fit the property's type (see
    /// <see cref="MvxValueHelpers.MakeSafeValue"/>). When it has to listen (two-way or
    /// one-way-to-source) it reports a change of the property when the target raises an event named
    /// after it ("CheckedChanged" for Checked) or when another binding has set the same property of
    /// the same target. Derived classes override <see cref="SetValueImpl"/> and
    /// <see cref="SubscribeToEvents"/> to use the view's own members and events.
    /// </summary>
    public class MvxPropertyInfoTargetBinding : MvxTargetBinding
    {
        private static readonly ConditionalWeakTable<object, MvxPropertySetWatch> Watches = new ConditionalWeakTable<object, MvxPropertySetWatch>();

        private Delegate _changedHandler;
        private EventInfo _changedEvent;
        private MvxPropertySetWatch _watch;

        public MvxPropertyInfoTargetBinding(object target, PropertyInfo targetPropertyInfo)
            : base(target)
        {
            TargetPropertyInfo = targetPropertyInfo ?? throw new ArgumentNullException(nameof(targetPropertyInfo));
        }

        public PropertyInfo TargetPropertyInfo { get; }

        public override Type TargetType => TargetPropertyInfo.PropertyType;

        public override void SetValue(object value)
        {
            var target = Target;
            if (target == null)
            {
                return;
            }

            SetValueImpl(target, MvxValueHelpers.MakeSafeValue(TargetType, value));
            if (Watches.TryGetValue(target, out var watch))
            {
                watch.Raise(TargetPropertyInfo.Name);
            }
        }

        /// <summary>Writes the value into the property.</summary>
        protected virtual void SetValueImpl(object target, object value)
        {
            if (TargetPropertyInfo.CanWrite)
            {
                TargetPropertyInfo.SetValue(target, value);
            }
        }

        protected internal override object GetValue()
        {
            return Target == null || !TargetPropertyInfo.CanRead ? null : TargetPropertyInfo.GetValue(Target);
        }

        public override void SubscribeToEvents()
        {
            var target = Target;
            if (target == null || _watch != null)
            {
                return;
            }

            _watch = Watches.GetValue(target, key => new MvxPropertySetWatch());
            _watch.PropertySet += OnPropertySet;

            _changedEvent = target.GetType().GetEvent(TargetPropertyInfo.Name + "Changed", BindingFlags.Public | BindingFlags.Instance);
            if (_changedEvent != null)
            {
                _changedHandler = MvxEventHandlers.Create(_changedEvent.EventHandlerType, OnTargetEvent);
                _changedEvent.AddEventHandler(target, _changedHandler);
            }
        }

        private void OnPropertySet(string propertyName)
        {
            if (propertyName == TargetPropertyInfo.Name)
            {
                FireValueChanged(GetValue());
            }
        }

        private void OnTargetEvent()
        {
            FireValueChanged(GetValue());
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                if (_watch != null)
                {
                    _watch.PropertySet -= OnPropertySet;
                    _watch = null;
                }

                if (_changedEvent != null && Target != null)
                {
                    _changedEvent.RemoveEventHandler(Target, _changedHandler);
                    _changedEvent = null;
                }
            }

            base.Dispose(isDisposing);
        }

        /// <summary>
        /// Tells the listening bindings of one target that a binding has set one of its properties.
        /// </summary>
        private sealed class MvxPropertySetWatch
        {
            public event Action<string> PropertySet;

            public void Raise(string propertyName)
            {
                PropertySet?.Invoke(propertyName);
            }
        }
    }

    /// <summary>
    /// A property binding whose target is a <typeparamref name="TView"/>, reachable as
    /// <see cref="View"/> (null when the target is of another type).
    /// </summary>
    public class MvxPropertyInfoTargetBinding<TView> : MvxPropertyInfoTargetBinding
        where TView : class
    {
        public MvxPropertyInfoTargetBinding(object target, PropertyInfo targetPropertyInfo)
            : base(target, targetPropertyInfo)
        {
        }

        protected TView View => Target as TView;
    }
}
