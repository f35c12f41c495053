// Stand-in for Behaviors.Forms: a collection of bindable objects that share their owner's binding context.
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace Behaviors
{
    /// <summary>
    /// Items take the owner's binding context as an inherited one, so bindings on them resolve
    /// against the attached view's context; an item whose BindingContext was set explicitly keeps
    /// it.
    /// </summary>
    public class BindableObjectCollection : ObservableCollection<BindableObject>
    {
        private object _bindingContext;

        /// <summary>
        /// Passes <paramref name="bindingContext"/> to every item, and to items added later.
        /// </summary>
        internal void SetInheritedBindingContext(object bindingContext)
        {
            _bindingContext = bindingContext;
            foreach (var item in this)
            {
                BindableObject.SetInheritedBindingContext(item, bindingContext);
            }
        }

        protected override void InsertItem(int index, BindableObject item)
        {
            base.InsertItem(index, item);
            if (item != null)
            {
                BindableObject.SetInheritedBindingContext(item, _bindingContext);
            }
        }

        protected override void SetItem(int index, BindableObject item)
        {
            base.SetItem(index, item);
            if (item != null)
            {
                BindableObject.SetInheritedBindingContext(item, _bindingContext);
            }
        }
    }
}
