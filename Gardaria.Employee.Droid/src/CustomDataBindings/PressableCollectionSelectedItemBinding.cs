/*
 * Two-way binding of a PressableScrollableCollection's SelectedItem. View-model values are written
 * in as IPressable, and each OnSelectedItemChanged event sends the collection's current selection
 * back. _subscribed records whether the handler was attached, so Dispose detaches it only in that
 * case.
 */
using System;
using System.Reflection;

using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;

using Gardaria.Employee.Droid.Controls.Pressables.Container;
using Gardaria.Employee.Services.IModels.Pressables;

namespace Gardaria.Employee.Droid.CustomDataBindings
{
    internal class PressableCollectionSelectedItemBinding : MvxPropertyInfoTargetBinding<PressableScrollableCollection>
    {
        private bool _subscribed;

        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        public PressableCollectionSelectedItemBinding(object target, PropertyInfo targetPropertyInfo)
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
            // Adds the handler without removing it first, so each call attaches it once more.
            View.OnSelectedItemChanged += OnItemChanged;
        }

        private void OnItemChanged(object sender, EventArgs e)
        {
            if (View == null) return;

            FireValueChanged(View.SelectedItem);
        }

        protected override void Dispose(bool isDisposing)
        {
            base.Dispose(isDisposing);

            // Detaches only on explicit disposal while the view is still reachable; disposal with
            // isDisposing false leaves the handler attached.
            if (isDisposing && !(View is null))
            {
                if (_subscribed)
                {
                    View.OnSelectedItemChanged -= OnItemChanged;
                    _subscribed = false;
                }
            }
        }
    }
}
