/*
 * Binds a nullable date to a DatePickerMaterialField's DateSelected. Values from the view model
 * are written in, and each OnDatePropertyChanged event sends the control's current date back
 * through FireValueChanged. Dispose detaches the handler again.
 */
using System;
using System.Reflection;

using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts;

namespace Gardaria.Employee.Droid.CustomDataBindings
{
    public class DatePickerMaterialFieldDateBinding : MvxPropertyInfoTargetBinding<DatePickerMaterialField>
    {
        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public DatePickerMaterialFieldDateBinding(object target, PropertyInfo targetPropertyInfo)
            : base(target, targetPropertyInfo)
        { }

        protected override void SetValueImpl(object target, object value)
        {
            if (View == null) return;

            // Null clears the date and a boxed DateTime unboxes; any other type throws
            // InvalidCastException.
            View.DateSelected = (DateTime?)value;
        }

        public override void SubscribeToEvents()
        {
            if (View == null) return;

            // Removing first keeps repeated SubscribeToEvents calls from attaching the handler
            // twice.
            View.OnDatePropertyChanged -= HandleMyPropertyChanged;
            View.OnDatePropertyChanged += HandleMyPropertyChanged;
        }

        private void HandleMyPropertyChanged(object sender, EventArgs e)
        {
            if (View == null) return;

            FireValueChanged(View.DateSelected);
        }

        protected override void Dispose(bool isDisposing)
        {
            base.Dispose(isDisposing);

            if (View == null) return;
            View.OnDatePropertyChanged -= HandleMyPropertyChanged;
        }
    }
}
