/*
 * Holds one pressable row and redraws its item view whenever the bound item's Value changes. Every
 * cast assumes the item view implements IPressableControl.
 */
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Gardaria.Employee.Services.IModels.Pressables;

namespace Gardaria.Employee.Droid.Controls.Pressables.Container
{
    public class PressableViewHolder : MvxRecyclerViewHolder
    {
        private object _valueChanged;
        private bool _isEnabled = true;

        public object ValueChanged
        {
            get => _valueChanged;

            set
            {
                _valueChanged = value;
                // Redraws from the current data context each time the bound Value updates.
                Draw(DataContext as IPressable);
            }
        }

        public bool IsEnabled
        {
            get => _isEnabled;

            set
            {
                if (value == _isEnabled)
                {
                    return;
                }

                _isEnabled = value;
                (ItemView as IPressableControl).IsEnabled = _isEnabled;
            }
        }

        public PressableViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
            // DelayBind waits until DataContext is set before binding. The binding source is the
            // item, which the adapter assigns at the end of OnBindViewHolder.
            this.DelayBind(() =>
            {
                var bindingSet = this.CreateBindingSet<PressableViewHolder, IPressable>();
                bindingSet.Bind(this).For(v => v.ValueChanged).To(vm => vm.Value);
                bindingSet.Apply();
            });
        }

        public IPressableControl PressableControl => ItemView as IPressableControl;

        public void Draw(IPressable item)
        {
            (ItemView as IPressableControl).DrawPressable(item);
        }
    }
}
