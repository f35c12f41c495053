/*
 * Binds a PressableScrollableCollection's SelectedItem with OneWay as the default mode. View-model
 * values are written in as IPressable, and OnSelectedItemChanged sends the collection's selection
 * back through FireValueChanged. _subscribed guards the detach in Dispose.
 */
using System;
using System.Reflection;

using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;

using Gardaria.Employee.Droid.Controls.Pressables.Container;
using Gardaria.Employee.Services.IModels.Pressables;

namespace Gardaria.Employee.Droid.CustomDataBindings
{
    internal class PressableScrollableCollectionItemBinding : MvxPropertyInfoTargetBinding<PressableScrollableCollection>
    {
        private bool _subscribed;

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public PressableScrollableCollectionItemBinding(object target, PropertyInfo targetPropertyInfo)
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
            // Not removed first, so each call adds one more subscription.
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

            // Detaches only when disposing explicitly, the view still exists and the handler was
            // attached.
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
