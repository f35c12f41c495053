/*
 * Passes a bound value from the view model to a PhotoImageView's Base64Source.
 */
using System.Reflection;

using MvvmCross.Binding.Bindings.Target;

using Gardaria.Employee.Droid.Controls.Images;

namespace Gardaria.Employee.Droid.CustomDataBindings
{
    public class PhotoImageViewSourceBinding : MvxPropertyInfoTargetBinding<PhotoImageView>
    {
        public PhotoImageViewSourceBinding(object target, PropertyInfo targetPropertyInfo)
            : base(target, targetPropertyInfo)
        { }

        protected override void SetValueImpl(object target, object value)
        {
            if (View == null) return;

            // Null passes through as null, and a non-string value arrives as its ToString text.
            View.Base64Source = value?.ToString();
        }
    }
}
