/*
 * Two-way binding of a NumberMaterialTextField's nullable Number. Values from the view model are
 * written in, and each OnNumberChanged event sends the field's current number back. Dispose
 * detaches the handler.
 */
using System;
using System.Reflection;

using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts;

namespace Gardaria.Employee.Droid.CustomDataBindings
{
    public class NumberMaterialTextFieldBinding : MvxPropertyInfoTargetBinding<NumberMaterialTextField>
    {
        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        public NumberMaterialTextFieldBinding(object target, PropertyInfo targetPropertyInfo)
            : base(target, targetPropertyInfo)
        { }

        protected override void SetValueImpl(object target, object value)
        {
            if (View == null) return;

            // Null clears the field and a boxed double works, but a boxed int such as 5 throws
            // InvalidCastException because unboxing needs the exact type.
            View.Number = (double?)value;
        }

        public override void SubscribeToEvents()
        {
            if (View == null) return;

            // Removing first prevents a duplicate handler if SubscribeToEvents runs again.
            View.OnNumberChanged -= HandleMyPropertyChanged;
            View.OnNumberChanged += HandleMyPropertyChanged;
        }

        private void HandleMyPropertyChanged(object sender, EventArgs e)
        {
            if (View == null) return;

            FireValueChanged(View.Number);
        }

        protected override void Dispose(bool isDisposing)
        {
            base.Dispose(isDisposing);

            if (View == null) return;
            View.OnNumberChanged -= HandleMyPropertyChanged;
        }
    }
}
