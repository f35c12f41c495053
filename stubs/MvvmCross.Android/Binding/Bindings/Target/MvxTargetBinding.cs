// Stand-in for MvvmCross (Android): the target side of a binding, a property (or event) of a view.
using System;

namespace MvvmCross.Binding.Bindings.Target
{
    /// <summary>
    /// Reports a new value of the target, to be carried to the source.
    /// </summary>
    public class MvxTargetChangedEventArgs : EventArgs
    {
        public MvxTargetChangedEventArgs(object value)
        {
            Value = value;
        }

        public object Value { get; }
    }

    /// <summary>
    /// Sets one property of a target object, and, once subscribed, reports the target's own
    /// changes of it through <see cref="ValueChanged"/>.
    /// </summary>
    public interface IMvxTargetBinding : IDisposable
    {
        /// <summary>The type values are converted to before they are set.</summary>
        Type TargetType { get; }

        /// <summary>The mode used when the binding does not name one.</summary>
        MvxBindingMode DefaultMode { get; }

        void SetValue(object value);

        /// <summary>Starts listening to the target (two-way and one-way-to-source bindings).</summary>
        void SubscribeToEvents();

        event EventHandler<MvxTargetChangedEventArgs> ValueChanged;
    }

    /// <summary>
    /// Base of the target bindings: holds the target, raises <see cref="ValueChanged"/> through
    /// <see cref="FireValueChanged"/>, and is one-way unless a derived class says otherwise.
    /// </summary>
    public abstract class MvxTargetBinding : IMvxTargetBinding
    {
        protected MvxTargetBinding(object target)
        {
            Target = target;
        }

        protected object Target { get; private set; }

        public abstract Type TargetType { get; }

        public virtual MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public event EventHandler<MvxTargetChangedEventArgs> ValueChanged;

        public abstract void SetValue(object value);

        public virtual void SubscribeToEvents()
        {
        }

        /// <summary>
        /// The value the target holds now; read when a one-way-to-source binding first attaches.
        /// </summary>
        protected internal abstract object GetValue();

        protected void FireValueChanged(object newValue)
        {
            ValueChanged?.Invoke(this, new MvxTargetChangedEventArgs(newValue));
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Stops reporting; derived classes detach their handlers from the target here.
        /// </summary>
        protected virtual void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                ValueChanged = null;
            }
        }
    }
}
