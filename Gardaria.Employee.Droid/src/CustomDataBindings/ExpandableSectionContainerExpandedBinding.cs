/*
 * Binds an ExpandableSectionContainer's IsExpanded flag. Values from the view model set the flag,
 * and each OnIsExpandedPropertyChanged event sends the container's current state back through
 * FireValueChanged. Dispose detaches the handler.
 */
using System;
using System.Reflection;

using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;

using Gardaria.Employee.Droid.Controls.Containers.Base;

namespace Gardaria.Employee.Droid.CustomDataBindings
{
    public class ExpandableSectionContainerExpandedBinding : MvxPropertyInfoTargetBinding<ExpandableSectionContainer>
    {
        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public ExpandableSectionContainerExpandedBinding(object target, PropertyInfo targetPropertyInfo)
            : base(target, targetPropertyInfo)
        { }

        protected override void SetValueImpl(object target, object value)
        {
            if (View == null) return;

            // A null or non-bool value throws on the cast.
            View.IsExpanded = (bool)value;
        }

        public override void SubscribeToEvents()
        {
            if (View == null) return;

            // Removing first means a second SubscribeToEvents call still leaves exactly one
            // handler attached.
            View.OnIsExpandedPropertyChanged -= HandleMyPropertyChanged;
            View.OnIsExpandedPropertyChanged += HandleMyPropertyChanged;
        }

        private void HandleMyPropertyChanged(object sender, EventArgs e)
        {
            if (View == null) return;

            // Reads the property again instead of using the event arguments, so the value sent is
            // always the container's current state.
            FireValueChanged(View.IsExpanded);
        }

        protected override void Dispose(bool isDisposing)
        {
            base.Dispose(isDisposing);

            if (View == null) return;
            View.OnIsExpandedPropertyChanged -= HandleMyPropertyChanged;
        }
    }
}
