/*
 * Sets a MaterialEditText's Errors list from the view model, in one direction only.
 */
using System.Collections.Generic;
using System.Reflection;

using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts.Base;

namespace Gardaria.Employee.Droid.CustomDataBindings
{
    public class MaterialEditTextErrorBinding : MvxPropertyInfoTargetBinding<MaterialEditText>
    {
        public MaterialEditTextErrorBinding(object target, PropertyInfo targetPropertyInfo)
            : base(target, targetPropertyInfo)
        { }

        protected override void SetValueImpl(object target, object value)
        {
            // Uses the target argument rather than View. A value that is not a List<string>, such
            // as a string array, sets Errors to null.
            if (target is not MaterialEditText targetView) return;

            targetView.Errors = value as List<string>;
        }
    }
}
