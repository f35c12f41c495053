/*
 * Writes a bound collection from the view model into an AutoCompleteMaterialTextField's
 * ItemsSource, in one direction only.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using MvvmCross.Binding.Bindings.Target;

using Gardaria.Employee.Droid.Controls.MaterialEditTexts.AutoComplete;

namespace Gardaria.Employee.Droid.CustomDataBindings
{
    public class AutoCompleteMaterialTextItemsSourceBinding : MvxPropertyInfoTargetBinding<AutoCompleteMaterialTextField>
    {
        public AutoCompleteMaterialTextItemsSourceBinding(object target, PropertyInfo targetPropertyInfo)
            : base(target, targetPropertyInfo)
        { }

        protected override void SetValueImpl(object target, object value)
        {
            if (View == null) return;

            // ToList copies the items, so later changes to the source appear only on the next set.
            // A List<int> is not an IEnumerable<object>, so it sets null.
            View.ItemsSource = (value as IEnumerable<object>)?.ToList();
        }
    }
}
