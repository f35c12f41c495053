// Stand-in for MvvmCross (Android): one live binding between a source path on a data context and a target binding.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Converters;

namespace MvvmCross.Binding.Bindings
{
    /// <summary>
    /// Follows a property path ("Email.Value") from the binding context's data context: every
    /// object on the path that notifies changes is listened to, so a change anywhere on it (or a
    /// new data context) sets the target again. In two-way and one-way-to-source mode the target's
    /// changes are converted back and written to the path's last property. A value coming from one
    /// side is not sent back to it.
    /// </summary>
    internal sealed class MvxFullBinding
    {
        private readonly IMvxBindingContext _context;
        private readonly IMvxTargetBinding _targetBinding;
        private readonly string[] _path;
        private readonly IMvxValueConverter _converter;
        private readonly object _converterParameter;
        private readonly MvxBindingMode _mode;
        private readonly List<KeyValuePair<INotifyPropertyChanged, PropertyChangedEventHandler>> _subscriptions =
            new List<KeyValuePair<INotifyPropertyChanged, PropertyChangedEventHandler>>();

        private bool _updatingTarget;
        private bool _updatingSource;

        public MvxFullBinding(IMvxBindingContext context, IMvxTargetBinding targetBinding, string[] path,
            IMvxValueConverter converter, object converterParameter, MvxBindingMode mode)
        {
            _context = context;
            _targetBinding = targetBinding;
            _path = path;
            _converter = converter;
            _converterParameter = converterParameter;
            _mode = mode == MvxBindingMode.Default ? targetBinding.DefaultMode : mode;
            if (_mode == MvxBindingMode.Default)
            {
                _mode = MvxBindingMode.OneWay;
            }
        }

        private bool UpdatesTarget => _mode == MvxBindingMode.OneWay || _mode == MvxBindingMode.TwoWay || _mode == MvxBindingMode.OneTime;

        private bool ObservesSource => _mode == MvxBindingMode.OneWay || _mode == MvxBindingMode.TwoWay;

        private bool UpdatesSource => _mode == MvxBindingMode.TwoWay || _mode == MvxBindingMode.OneWayToSource;

        public void Start()
        {
            if (UpdatesSource)
            {
                _targetBinding.SubscribeToEvents();
                _targetBinding.ValueChanged += OnTargetValueChanged;
            }

            _context.DataContextChanged += OnDataContextChanged;
            Attach();
        }

        private void OnDataContextChanged(object sender, EventArgs e)
        {
            Attach();
        }

        /// <summary>
        /// Listens along the path of the current data context and brings the two sides together:
        /// the source's value goes to the target, or, one-way-to-source, the target's to the source.
        /// </summary>
        private void Attach()
        {
            Subscribe();
            if (UpdatesTarget)
            {
                UpdateTarget();
            }
            else if (_mode == MvxBindingMode.OneWayToSource && _targetBinding is MvxTargetBinding target)
            {
                UpdateSource(target.GetValue());
            }
        }

        private void Subscribe()
        {
            Unsubscribe();
            if (!ObservesSource)
            {
                return;
            }

            var current = _context.DataContext;
            for (var index = 0; index < _path.Length && current != null; index++)
            {
                if (current is INotifyPropertyChanged notifying)
                {
                    var name = _path[index];
                    PropertyChangedEventHandler handler = (sender, args) =>
                    {
                        if (string.IsNullOrEmpty(args.PropertyName) || args.PropertyName == name)
                        {
                            OnSourceChanged();
                        }
                    };
                    notifying.PropertyChanged += handler;
                    _subscriptions.Add(new KeyValuePair<INotifyPropertyChanged, PropertyChangedEventHandler>(notifying, handler));
                }

                current = ReadProperty(current, _path[index]);
            }
        }

        private void Unsubscribe()
        {
            foreach (var subscription in _subscriptions)
            {
                subscription.Key.PropertyChanged -= subscription.Value;
            }

            _subscriptions.Clear();
        }

        private void OnSourceChanged()
        {
            if (_updatingSource)
            {
                return;
            }

            // An object further down the path may have been replaced: listen to the new one.
            Subscribe();
            var dispatcher = Mvx.IoCProvider.TryResolve(out IMvxMainThreadAsyncDispatcher registered) ? registered : null;
            if (dispatcher == null)
            {
                UpdateTarget();
            }
            else
            {
                dispatcher.ExecuteOnMainThread(UpdateTarget);
            }
        }

        private void UpdateTarget()
        {
            var value = Evaluate(out var complete);
            try
            {
                if (complete && _converter != null)
                {
                    value = _converter.Convert(value, _targetBinding.TargetType, _converterParameter, CultureInfo.CurrentUICulture);
                }

                _updatingTarget = true;
                _targetBinding.SetValue(value);
            }
            catch (Exception exception)
            {
                MvxBindingLog.Error(exception, $"setting {_targetBinding.GetType().Name} from '{string.Join(".", _path)}' failed");
            }
            finally
            {
                _updatingTarget = false;
            }
        }

        private void OnTargetValueChanged(object sender, MvxTargetChangedEventArgs e)
        {
            if (_updatingTarget)
            {
                return;
            }

            UpdateSource(e.Value);
        }

        /// <summary>
        /// Writes the target's value, converted back, to the last property of the path.
        /// </summary>
        private void UpdateSource(object value)
        {
            if (_path.Length == 0)
            {
                return;
            }

            var owner = _context.DataContext;
            for (var index = 0; index < _path.Length - 1 && owner != null; index++)
            {
                owner = ReadProperty(owner, _path[index]);
            }

            if (owner == null)
            {
                return;
            }

            var property = MvxValueHelpers.FindProperty(owner.GetType(), _path[_path.Length - 1]);
            if (property == null || !property.CanWrite)
            {
                MvxBindingLog.Warn($"'{string.Join(".", _path)}' cannot be written on {owner.GetType().Name}");
                return;
            }

            try
            {
                if (_converter != null)
                {
                    value = _converter.ConvertBack(value, property.PropertyType, _converterParameter, CultureInfo.CurrentUICulture);
                }

                value = MvxValueHelpers.MakeSafeValue(property.PropertyType, value);
                if (value != null && !property.PropertyType.IsInstanceOfType(value))
                {
                    MvxBindingLog.Warn($"'{value}' does not fit '{string.Join(".", _path)}' ({property.PropertyType.Name})");
                    return;
                }

                _updatingSource = true;
                property.SetValue(owner, value);
            }
            catch (Exception exception)
            {
                MvxBindingLog.Error(exception, $"setting '{string.Join(".", _path)}' from {_targetBinding.GetType().Name} failed");
            }
            finally
            {
                _updatingSource = false;
            }
        }

        /// <summary>
        /// The value at the end of the path; <paramref name="complete"/> is false when an object on
        /// the way is null or lacks the property (the value is then null).
        /// </summary>
        private object Evaluate(out bool complete)
        {
            var current = _context.DataContext;
            foreach (var name in _path)
            {
                if (current == null)
                {
                    complete = false;
                    return null;
                }

                var property = MvxValueHelpers.FindProperty(current.GetType(), name);
                if (property == null || !property.CanRead)
                {
                    complete = false;
                    return null;
                }

                current = property.GetValue(current);
            }

            complete = true;
            return current;
        }

        private static object ReadProperty(object owner, string name)
        {
            var property = MvxValueHelpers.FindProperty(owner.GetType(), name);
            return property != null && property.CanRead ? property.GetValue(owner) : null;
        }
    }
}
