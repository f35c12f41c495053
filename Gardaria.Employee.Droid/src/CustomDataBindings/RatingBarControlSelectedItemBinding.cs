/*
 * Binds a RatingBarControl's SelectedItem, an untyped object. View-model values are written in
 * unchanged, and each SelectedItemChanged event sends the control's current item back. Dispose
 * detaches the handler.
 */
using System.Reflection;

using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using Gardaria.Employee.Droid.Controls.Widgets;

namespace Gardaria.Employee.Droid.CustomDataBindings
{
    public class RatingBarControlSelectedItemBinding : MvxPropertyInfoTargetBinding<RatingBarControl>
    {
        public RatingBarControlSelectedItemBinding(object target, PropertyInfo targetPropertyInfo)
            : base(target, targetPropertyInfo)
        { }

        protected override void SetValueImpl(object target, object value)
        {
            if (View == null) return;

            // No cast is applied, so null or any type is passed on to the control as is.
            View.SelectedItem = value;
        }

        public override void SubscribeToEvents()
        {
            if (View == null) return;

            // Removing first keeps repeated subscriptions down to one handler.
            View.SelectedItemChanged -= HandleMyPropertyChanged;
            View.SelectedItemChanged += HandleMyPropertyChanged;
        }

        private void HandleMyPropertyChanged(object sender, object value)
        {
            if (View == null) return;

            // The event's value argument is ignored, and the control's SelectedItem is reported
            // instead.
            FireValueChanged(View.SelectedItem);
        }

        protected override void Dispose(bool isDisposing)
        {
            base.Dispose(isDisposing);

            if (View == null) return;
            View.SelectedItemChanged -= HandleMyPropertyChanged;
        }
    }
}
