/*
 * Binds a WheelMaterialPicker's SelectedItem, with OneWay as the default mode. Any object from the
 * view model is set unchanged, and each OnItemSelectedChanged event sends the picker's current
 * item back through FireValueChanged. Dispose detaches the handler.
 */
using System;
using System.Reflection;

using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts;

namespace Gardaria.Employee.Droid.CustomDataBindings
{
    public class WheelMaterialPickerSelectedItemDateBinding : MvxPropertyInfoTargetBinding<WheelMaterialPicker>
    {
        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public WheelMaterialPickerSelectedItemDateBinding(object target, PropertyInfo targetPropertyInfo)
            : base(target, targetPropertyInfo)
        { }

        protected override void SetValueImpl(object target, object value)
        {
            if (View == null) return;

            // No conversion is applied; null or any type reaches the picker as is.
            View.SelectedItem = value;
        }

        public override void SubscribeToEvents()
        {
            if (View == null) return;

            // Removing first means repeated SubscribeToEvents calls leave one handler.
            View.OnItemSelectedChanged -= HandleMyPropertyChanged;
            View.OnItemSelectedChanged += HandleMyPropertyChanged;
        }

        private void HandleMyPropertyChanged(object sender, EventArgs e)
        {
            if (View == null) return;

            FireValueChanged(View.SelectedItem);
        }

        protected override void Dispose(bool isDisposing)
        {
            base.Dispose(isDisposing);

            if (View == null) return;
            // Runs after base disposal and only while View is still available.
            View.OnItemSelectedChanged -= HandleMyPropertyChanged;
        }
    }
}
