/*
 * Two-way binding of a MaterialEditText's Text. Bound values are written in as strings. Every
 * change in the inner EditText sends the text back and then runs the control's TextChanged.
 */
using System;
using System.Reflection;

using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts.Base;

namespace Gardaria.Employee.Droid.CustomDataBindings
{
    public class MaterialEditTextBinding : MvxPropertyInfoTargetBinding<MaterialEditText>
    {
        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        public MaterialEditTextBinding(object target, PropertyInfo targetPropertyInfo)
            : base(target, targetPropertyInfo)
        { }

        protected override void SetValueImpl(object target, object value)
        {
            if (View == null) return;

            // Non-string values are stored as their ToString text, and null stays null.
            View.Text = value?.ToString();
        }

        public override void SubscribeToEvents()
        {
            if (View == null) return;

            // Hooks the inner EditText rather than the wrapper, removing first so repeated calls
            // attach the handler once.
            View.EditText.TextChanged -= HandleMyPropertyChanged;
            View.EditText.TextChanged += HandleMyPropertyChanged;
        }

        private void HandleMyPropertyChanged(object sender, EventArgs e)
        {
            if (View == null) return;

            // The view model gets the new text before the control's own check runs on it.
            FireValueChanged(View.Text);
            //Must be called to calculate if any errors are occuring
            View.TextChanged(sender, null);
        }

        protected override void Dispose(bool isDisposing)
        {
            base.Dispose(isDisposing);

            if (View == null) return;
            View.EditText.TextChanged -= HandleMyPropertyChanged;
        }
    }
}
