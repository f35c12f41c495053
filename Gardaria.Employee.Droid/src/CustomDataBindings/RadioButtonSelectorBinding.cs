/*
 * Binds a RadioButtonSelector's SelectedItem, with OneWay as the default mode. Any object from the
 * view model is written in unchanged, and each OnItemSelectedChanged event sends the selector's
 * current item back. Dispose detaches the handler.
 */
using System;
using System.Reflection;

using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;

using Gardaria.Employee.Droid.Controls.Selectors.RadioButton;

namespace Gardaria.Employee.Droid.CustomDataBindings
{
    public class RadioButtonSelectorBinding : MvxPropertyInfoTargetBinding<RadioButtonSelector>
    {
        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public RadioButtonSelectorBinding(object target, PropertyInfo targetPropertyInfo)
            : base(target, targetPropertyInfo)
        { }

        protected override void SetValueImpl(object target, object value)
        {
            if (View == null) return;

            // Passed through without a cast, so any type or null reaches the selector.
            View.SelectedItem = value;
        }

        public override void SubscribeToEvents()
        {
            if (View == null) return;

            // Removing first keeps a single handler attached even if this runs twice.
            View.OnItemSelectedChanged -= HandleMyPropertyChanged;
            View.OnItemSelectedChanged += HandleMyPropertyChanged;
        }

        private void HandleMyPropertyChanged(object sender, EventArgs e)
        {
            if (View == null) return;

            // Reads SelectedItem again rather than trusting the event, so the value sent matches
            // the selector's state.
            FireValueChanged(View.SelectedItem);
        }

        protected override void Dispose(bool isDisposing)
        {
            base.Dispose(isDisposing);

            if (View == null) return;
            View.OnItemSelectedChanged -= HandleMyPropertyChanged;
        }
    }
}
