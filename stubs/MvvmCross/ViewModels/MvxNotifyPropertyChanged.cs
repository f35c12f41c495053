// Stand-in for MvvmCross: INotifyPropertyChanged base with SetProperty / RaisePropertyChanged.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using MvvmCross.Base;
using MvvmCross.Logging;

namespace MvvmCross.ViewModels
{
    /// <summary>
    /// Raises PropertyChanged as MvvmCross does (its AlwaysRaiseInpcOnUserInterfaceThread, on by
    /// default): on the main thread, at once when called there; from another thread it is posted
    /// there, and an exception a handler throws is logged (masked) rather than thrown on the main
    /// thread. The returned tasks are complete once every handler has run.
    /// </summary>
    public abstract class MvxNotifyPropertyChanged : MvxMainThreadDispatchingObject, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Stores <paramref name="value"/> and raises PropertyChanged when it differs from the
        /// stored one. Returns whether it changed.
        /// </summary>
        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
            {
                return false;
            }

            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        public Task RaisePropertyChanged([CallerMemberName] string whichProperty = "")
        {
            if (PropertyChanged == null)
            {
                return Task.CompletedTask;
            }

            var changed = new PropertyChangedEventArgs(whichProperty);
            var raiser = Environment.CurrentManagedThreadId;
            return AsyncDispatcher.ExecuteOnMainThreadAsync(() =>
            {
                try
                {
                    PropertyChanged?.Invoke(this, changed);
                }
                catch (Exception exception) when (Environment.CurrentManagedThreadId != raiser)
                {
                    MvxLogExtensions.LogMasked(exception);
                }
                return Task.CompletedTask;
            });
        }

        /// <summary>
        /// Raises PropertyChanged for the property named by <paramref name="property"/>, e.g. () => Name.
        /// </summary>
        public Task RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            var body = property.Body is UnaryExpression unary ? unary.Operand : property.Body;
            if (!(body is MemberExpression member))
            {
                throw new ArgumentException("The expression must name a property, e.g. () => Name.", nameof(property));
            }
            return RaisePropertyChanged(member.Member.Name);
        }

        /// <summary>
        /// Raises PropertyChanged with an empty name, which tells listeners every property changed.
        /// </summary>
        public Task RaiseAllPropertiesChanged()
        {
            return RaisePropertyChanged(string.Empty);
        }
    }
}
