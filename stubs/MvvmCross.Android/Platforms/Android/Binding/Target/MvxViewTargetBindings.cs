// Stand-in for MvvmCross (Android): the built-in target bindings of Android views (Click, Visible/Hidden, TextView Text).
using System;
using System.Reflection;
using System.Windows.Input;
using Android.Views;
using Android.Text;
using Android.Widget;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;

namespace MvvmCross.Platforms.Android.Binding.Target
{
    /// <summary>
    /// A click on the view runs the bound command when it can execute; the view is enabled while
    /// the command can execute.
    /// </summary>
    public class MvxViewClickBinding : MvxTargetBinding
    {
        private ICommand _command;

        public MvxViewClickBinding(View view)
            : base(view)
        {
            view.Click += OnClick;
        }

        protected View View => Target as View;

        public override Type TargetType => typeof(ICommand);

        public override void SetValue(object value)
        {
            if (_command != null)
            {
                _command.CanExecuteChanged -= OnCanExecuteChanged;
            }

            _command = value as ICommand;
            if (_command != null)
            {
                _command.CanExecuteChanged += OnCanExecuteChanged;
            }

            RefreshEnabled();
        }

        protected internal override object GetValue() => _command;

        private void OnClick(object sender, EventArgs e)
        {
            var command = _command;
            if (command != null && command.CanExecute(null))
            {
                command.Execute(null);
            }
        }

        private void OnCanExecuteChanged(object sender, EventArgs e) => RefreshEnabled();

        private void RefreshEnabled()
        {
            if (View != null && _command != null)
            {
                View.Enabled = _command.CanExecute(null);
            }
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                if (View != null)
                {
                    View.Click -= OnClick;
                }

                if (_command != null)
                {
                    _command.CanExecuteChanged -= OnCanExecuteChanged;
                    _command = null;
                }
            }

            base.Dispose(isDisposing);
        }
    }

    /// <summary>
    /// Shows the view (Visible) or takes it out of the layout (Gone) from a flag; with
    /// <c>hidden</c> the flag is read the other way round. A non-flag value counts as true when it
    /// is not null.
    /// </summary>
    public class MvxViewVisibleBinding : MvxTargetBinding
    {
        private readonly bool _hidden;

        public MvxViewVisibleBinding(View view, bool hidden)
            : base(view)
        {
            _hidden = hidden;
        }

        public override Type TargetType => typeof(bool);

        public override void SetValue(object value)
        {
            if (!(Target is View view))
            {
                return;
            }

            var flag = value is bool b ? b : value != null;
            view.Visibility = flag != _hidden ? ViewStates.Visible : ViewStates.Gone;
        }

        protected internal override object GetValue()
        {
            return Target is View view && (view.Visibility == ViewStates.Visible) != _hidden;
        }
    }

    /// <summary>
    /// The text of a TextView: the value's text goes in (unchanged text is not set again), and,
    /// two-way, every text change goes back. Two-way by default for an EditText.
    /// </summary>
    public class MvxTextViewTextBinding : MvxPropertyInfoTargetBinding<TextView>
    {
        public MvxTextViewTextBinding(object target, PropertyInfo targetPropertyInfo)
            : base(target, targetPropertyInfo)
        {
        }

        public override MvxBindingMode DefaultMode => Target is EditText ? MvxBindingMode.TwoWay : MvxBindingMode.OneWay;

        protected override void SetValueImpl(object target, object value)
        {
            var text = value?.ToString() ?? string.Empty;
            if (!Equals(TargetPropertyInfo.GetValue(target) ?? string.Empty, text))
            {
                base.SetValueImpl(target, text);
            }
        }

        public override void SubscribeToEvents()
        {
            if (View != null)
            {
                View.TextChanged -= OnTextChanged;
                View.TextChanged += OnTextChanged;
            }
        }

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            FireValueChanged(GetValue());
        }

        protected override void Dispose(bool isDisposing)
        {
            base.Dispose(isDisposing);
            if (isDisposing && View != null)
            {
                View.TextChanged -= OnTextChanged;
            }
        }
    }

    public static class MvxAndroidTargetBindings
    {
        /// <summary>Registers the built-in Android view bindings.</summary>
        public static void Register(IMvxTargetBindingFactoryRegistry registry)
        {
            registry.RegisterFactory(typeof(View), MvxAndroidPropertyBinding.View_Click, target => new MvxViewClickBinding((View)target));
            registry.RegisterFactory(typeof(View), MvxAndroidPropertyBinding.View_Visible, target => new MvxViewVisibleBinding((View)target, false));
            registry.RegisterFactory(typeof(View), MvxAndroidPropertyBinding.View_Hidden, target => new MvxViewVisibleBinding((View)target, true));
            registry.RegisterPropertyInfoBindingFactory(typeof(MvxTextViewTextBinding), typeof(TextView), nameof(TextView.Text));
        }
    }
}
