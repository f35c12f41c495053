/*
 * Two-way binding of a MaterialCheckBox's Checked state: the view model sets Checked, and the
 * state after each click is sent back through FireValueChanged.
 */
using System;
using System.Reflection;

using Android.Widget;

using Google.Android.Material.CheckBox;

using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using Xamarin.Forms;

namespace Gardaria.Employee.Droid.CustomDataBindings
{
    public class MaterialCheckBoxBinding : MvxPropertyInfoTargetBinding<MaterialCheckBox>
    {
        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        public MaterialCheckBoxBinding(object target, PropertyInfo targetPropertyInfo)
            : base(target, targetPropertyInfo)
        { }

        protected override void SetValueImpl(object target, object value)
        {
            if (View == null) return;

            View.Checked = (bool)value;
        }

        public override void SubscribeToEvents()
        {
            if (View == null) return;

            // Listening to Click rather than a checked-state event means setting Checked from
            // SetValueImpl does not report back; only clicks do.
            View.Click -= HandleMyPropertyChanged;
            View.Click += HandleMyPropertyChanged;
        }

        private void HandleMyPropertyChanged(object sender, EventArgs e)
        {
            if (View == null) return;

            // Read after the click has toggled the box, so the value sent is the new state.
            FireValueChanged(View.Checked);
        }

        protected override void Dispose(bool isDisposing)
        {
            base.Dispose(isDisposing);

            if (View == null) return;
            // Detached only when View is still reachable after base disposal.
            View.Click -= HandleMyPropertyChanged;
        }
    }
}
