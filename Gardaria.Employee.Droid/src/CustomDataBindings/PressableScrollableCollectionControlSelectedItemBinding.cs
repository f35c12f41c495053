/*
 * Two-way binding of SelectedItem on a PressableScrollableCollectionControl, which wraps an inner
 * PressableScrollableCollection. The handler listens to the inner collection's
 * OnSelectedItemChanged, but SelectedItem is read and written on the outer control. _subscribed
 * makes Dispose detach the handler only if it was attached.
 */
using System;
using System.Reflection;

using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;

using Gardaria.Employee.Droid.Controls.Pressables.Container;
using Gardaria.Employee.Services.IModels.Pressables;

namespace Gardaria.Employee.Droid.CustomDataBindings
{
    internal class PressableScrollableCollectionControlSelectedItemBinding : MvxPropertyInfoTargetBinding<PressableScrollableCollectionControl>
    {
        private bool _subscribed;

        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        public PressableScrollableCollectionControlSelectedItemBinding(object target, PropertyInfo targetPropertyInfo)
            : base(target, targetPropertyInfo)
        { }

        protected override void SetValueImpl(object target, object value)
        {
            base.SetValueImpl(target, value);
            // A value that is not an IPressable sets the selection to null.
            View.SelectedItem = value as IPressable;
        }

        public override void SubscribeToEvents()
        {
            if (View == null) return;

            _subscribed = true;
            // The event comes from the inner collection, so Dispose must detach from that same
            // inner object.
            View.PressableScrollableCollection.OnSelectedItemChanged += OnItemChanged;
        }

        private void OnItemChanged(object sender, EventArgs e)
        {
            if (View == null) return;

            // Sends the outer control's SelectedItem, not the event sender's.
            FireValueChanged(View.SelectedItem);
        }

        protected override void Dispose(bool isDisposing)
        {
            base.Dispose(isDisposing);

            // Skipped when isDisposing is false or the view is gone.
            if (isDisposing && !(View is null))
            {
                if (_subscribed)
                {
                    View.PressableScrollableCollection.OnSelectedItemChanged -= OnItemChanged;
                    _subscribed = false;
                }
            }
        }
    }
}
