// Stand-in for MvvmCross: the binding context a view (or model) carries, and its owner contract.
using System;
using MvvmCross.Base;

namespace MvvmCross.Binding.BindingContext
{
    /// <summary>
    /// Holds the data context bindings read from and tells them when it is replaced.
    /// </summary>
    public interface IMvxBindingContext : IMvxDataConsumer
    {
        event EventHandler DataContextChanged;
    }

    /// <summary>
    /// An object (a view) whose bindings are created against its <see cref="BindingContext"/>.
    /// </summary>
    public interface IMvxBindingContextOwner
    {
        IMvxBindingContext BindingContext { get; set; }
    }

    public class MvxBindingContext : IMvxBindingContext
    {
        private object _dataContext;

        public MvxBindingContext()
        {
        }

        public MvxBindingContext(object dataContext)
        {
            _dataContext = dataContext;
        }

        public event EventHandler DataContextChanged;

        public object DataContext
        {
            get => _dataContext;
            set
            {
                if (ReferenceEquals(_dataContext, value))
                {
                    return;
                }
                _dataContext = value;
                DataContextChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
